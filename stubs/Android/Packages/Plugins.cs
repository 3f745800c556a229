// Stands in for the Plugin.CurrentActivity, Plugin.Permissions and Xam.Plugin.Geolocator packages. The device
// has no location provider: the geolocator knows no position and never reports one.
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Plugin.Geolocator.Abstractions;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        void Init(Application application);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivity();

        /// <summary>
        /// The current activity is kept by the system (AndroidHost), so there is nothing to track here.
        /// </summary>
        private sealed class CurrentActivity : ICurrentActivity
        {
            public void Init(Application application)
            {
            }
        }
    }
}

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        /// <summary>
        /// Completes the plugin's own pending requests; the app makes none through the plugin.
        /// </summary>
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public double Altitude { get; set; }

        public double Accuracy { get; set; }

        public double AltitudeAccuracy { get; set; }
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            Position = position;
        }

        public Position Position { get; }
    }

    public interface IGeolocator
    {
        event EventHandler<PositionEventArgs> PositionChanged;

        double DesiredAccuracy { get; set; }

        bool IsGeolocationEnabled { get; }

        Task<Position> GetLastKnownLocationAsync();

        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);

        Task<bool> StopListeningAsync();
    }
}

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static bool IsSupported => true;

        public static IGeolocator Current { get; } = new Geolocator();

        private sealed class Geolocator : IGeolocator
        {
            public event EventHandler<PositionEventArgs> PositionChanged
            {
                add { }
                remove { }
            }

            public double DesiredAccuracy { get; set; }

            public bool IsGeolocationEnabled => false;

            public Task<Position> GetLastKnownLocationAsync() => Task.FromResult<Position>(null);

            /// <summary>
            /// No fix comes, so the request ends as the plugin's does on timeout: cancelled.
            /// </summary>
            public async Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
            {
                await Task.Delay(timeout ?? Timeout.InfiniteTimeSpan, token ?? CancellationToken.None);
                throw new TaskCanceledException("No position within the timeout");
            }

            public Task<bool> StopListeningAsync() => Task.FromResult(true);
        }
    }
}
