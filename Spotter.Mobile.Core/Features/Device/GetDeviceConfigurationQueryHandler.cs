/*
 * Fetches the device configuration from the API for this device and platform and blocks until the
 * call finishes. If a configuration came back, its fields are written into key-value storage as
 * strings. The logo is downloaded through the web client and saved via file storage, and the
 * returned local path is stored in place of the remote one. Five header-expanded flags are set to
 * "True" on each such fetch. The configuration is returned, or null if the callback never set it,
 * in which case nothing is stored.
 */
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Common.Devices;
using Spotter.Mobile.Core.Network;
using System;
using System.Threading.Tasks;

namespace Spotter.Mobile.Core.Features.Device
{
    #region Query Handler

    public class GetDeviceConfigurationQueryHandler : IQueryHandler<GetDeviceConfigurationQuery, DeviceConfigurationDto>
    {
        #region Private Fields

        /// <summary>
        /// Performs the configuration request; results arrive through a callback rather than a
        /// return value.
        /// </summary>
        private readonly IApiService apiService;
        /// <summary>
        /// Used only by DownloadImage to fetch the logo as a stream.
        /// </summary>
        private readonly WebClient webClient;
        private readonly IFileStorageService fileStorageService;
        /// <summary>
        /// Receives every configuration value; all values are written as strings, so bools become
        /// "True" or "False".
        /// </summary>
        private readonly IKeyValueStorageService storageService;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="apiService"></param>
        /// <param name="webClient"></param>
        /// <param name="fileStorageService"></param>
        public GetDeviceConfigurationQueryHandler(IApiService apiService, WebClient webClient, IFileStorageService fileStorageService, IKeyValueStorageService storageService)
        {
            this.fileStorageService = fileStorageService;
            this.webClient = webClient;
            this.storageService = storageService;
            this.apiService = apiService;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Execute the query
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeviceConfigurationDto Execute(GetDeviceConfigurationQuery request)
        {
            // DeviceKey comes from App's static state, not from the request; only the platform
            // name is taken from the query.
            var url = string.Format("device/configuration?DeviceKey={0}&PlatformName={1}", App.DeviceKey, request.PlatformName);
            DeviceConfigurationDto configuration = null;
            // Get reports its result through the callback. Wait() blocks the calling thread until
            // the task completes, so configuration is assigned, if at all, before the null check
            // below. The cache option forces a fresh fetch instead of a cached copy.
            apiService.Get<DeviceConfigurationDto>(url, (result) =>
            {
                configuration = result;
            }, cacheRetrievalOption: CacheRetrievalOption.ForceRefreshClearRelated).Wait();


            if (configuration != null)
            {
                storageService.Store("TenantId", configuration.TenantId.ToString());
                storageService.Store("PrimaryColorHex", configuration.PrimaryColorHex);
                storageService.Store("SecondaryColorHex", configuration.SecondaryColorHex);
                storageService.Store("IsLinked", configuration.IsLinked.ToString());
                // FriendlyName falls back to an empty string when null; the other string values
                // are stored exactly as received.
                storageService.Store("FriendlyName", configuration.FriendlyName ?? string.Empty);
                storageService.Store("LoginDropdownEnabled", configuration.LoginDropdownEnabled.ToString());
                storageService.Store("ShouldTrackLocation", configuration.ShouldTrackLocation.ToString());
                storageService.Store("PhotoQuality", configuration.PhotoQuality.ToString());
                storageService.Store("VideoQuality", configuration.VideoQuality.ToString());
                // The login screen shows the stored logo; a failed download clears the path.
                storageService.Store("LogoPath", DownloadImage(configuration.LogoPath, System.IO.Path.GetFileName(configuration.LogoPath)).Result);
                // The header expansion keys are written as "True" on every successful fetch,
                // whatever the configuration says.
                storageService.Store("HeaderInProgressExpanded", true.ToString());
                storageService.Store("HeaderSubmittedExpanded", true.ToString());
                storageService.Store("HeaderSyncedExpanded", true.ToString());
                storageService.Store("HeaderEnRouteExpanded", true.ToString());
                storageService.Store("HeaderRoutedtoMeExpanded", true.ToString());
            }

            return configuration;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Download the specified image and save it to the file system and return the path
        /// </summary>
        /// <param name="url"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private async Task<string> DownloadImage(string url, string fileName)
        {
            // path stays null unless DownloadItem invokes the callback, so a download that never
            // reports a result yields null.
            string path = null;
            await webClient.DownloadItem(url, (result) =>
            {
                // The stream is saved under the file name taken from the logo URL, and the saved
                // location becomes the stored LogoPath. The stream is disposed right after saving.
                path = fileStorageService.Save(result, String.Empty, fileName);
                result.Dispose();
            });

            return path;
        }

        #endregion
    }

    #endregion
}
