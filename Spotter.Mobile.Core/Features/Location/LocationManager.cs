/*
 * Tracks the device location through a platform provider. The constructor hooks LocationChanged so
 * that LatestLocation holds the last reported value. StartUpdatingLocation checks permission and
 * starts listening, while StopUpdatingLocation stops listening and clears both the flag and the
 * location. IsTenantEnabled reads a stored setting, and IsAuthorized asks the provider.
 */
namespace Spotter.Mobile.Core.Features.Location
{
    using System.Threading.Tasks;
    using Torvevik.Core.Mobile.Common.Logging;
    using Torvevik.Core.Mobile.Common.PlatformServices;
    using Spotter.Common.Questions;
    using Spotter.Mobile.Core.PlatformServices;

    public class LocationManager
    {
        private readonly ILocationProvider locationProvider;
        private readonly IConfirmableAlertView alertView;
        private readonly IKeyValueStorageService storageService;

        public LocationManager(
            ILocationProvider locationProvider,
            IConfirmableAlertView alertView,
            IKeyValueStorageService storageService)
        {
            this.storageService = storageService;
            this.alertView = alertView;
            this.locationProvider = locationProvider;
            // Because the subscription happens here, events can set LatestLocation even before
            // StartUpdatingLocation is called.
            this.InitializeLocation(); 
        }

        public LocationDto LatestLocation { get; private set; }

        public bool IsUpdating { get; private set; }

        public bool IsTenantEnabled
        {
            get
            {
                var value = storageService.GetByKey("ShouldTrackLocation");
                // A missing or empty value means false. Any other text goes to bool.Parse, which
                // throws FormatException unless the text reads true or false.
                return !string.IsNullOrEmpty(value) && bool.Parse(value);
            }
        }

        public bool IsAuthorized
        {
            get
            {
                return this.locationProvider.IsLocationEnabled();
            }
        }

        /// <summary>
        /// Returns true only when listening began and a location had already arrived. Called right
        /// after construction with no event yet, it starts listening but returns false and leaves
        /// IsUpdating false, so a second call starts listening again.
        /// </summary>
        public async Task<bool> StartUpdatingLocation(bool skipAlert = false)
        {
            if (this.IsUpdating)
            {
                return false;
            }

            if (!this.locationProvider.IsLocationEnabled())
            {
                // With skipAlert set, the method returns false without prompting the user to open
                // settings.
                if (!skipAlert)
                {
                    alertView.ShowConfirm(
                    "Please go to Settings -> eForms and allow location services in order to answer this question.", 
                    new System.Collections.Generic.Dictionary<string, System.Action>()
                    {
                        { "Open Settings", App.OpenSettings }
                    },
                    "Location Not Enabled",
                    "OK");
                }
                
                return false;
            }

            await this.locationProvider.StartListening();
            App.Logger.Track("Begin Location Updates");

            if (this.LatestLocation != null)
            {
                this.IsUpdating = true;
                return true;
            }

            return false;
        }

        public void StopUpdatingLocation()
        {
            this.locationProvider.StopListening();

            this.IsUpdating = false;
            // Clearing this means the next start needs a fresh LocationChanged event before it can
            // report success.
            this.LatestLocation = null;

            App.Logger.Track("Stop Location Updates");
        }

        private void InitializeLocation()
        {
            this.locationProvider.LocationChanged += (sender, e) =>
            {
                this.LatestLocation = e;
            };
        }
    }
}
