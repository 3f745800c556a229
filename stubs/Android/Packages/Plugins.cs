// Stands in for the Plugin.CurrentActivity, Plugin.Permissions and Xam.Plugin.Geolocator packages. The
// geolocator's position is the one the device was given (its `location` command); with none, or with location
// turned off, it has no fix.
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

        bool IsListening { get; }

        Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false);

        Task<bool> StopListeningAsync();
    }
}

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static bool IsSupported => true;

        public static IGeolocator Current { get; } = new Geolocator();

        /// <summary>
        /// The device's location: a position turns location on, reports it as the last known one and, while the
        /// app listens, to the PositionChanged listeners; null turns location off (the last known position stays).
        /// </summary>
        internal static void SetPosition(Position position) => ((Geolocator)Current).SetPosition(position);

        private sealed class Geolocator : IGeolocator
        {
            private Position lastKnown;
            private bool enabled;
            private bool listening;

            public event EventHandler<PositionEventArgs> PositionChanged;

            public double DesiredAccuracy { get; set; }

            public bool IsGeolocationEnabled => enabled;

            public bool IsListening => listening;

            public Task<Position> GetLastKnownLocationAsync() => Task.FromResult(lastKnown);

            /// <summary>
            /// With location on, the current fix; otherwise none comes, and the request ends as the plugin's does
            /// on timeout: cancelled.
            /// </summary>
            public async Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
            {
                if (enabled)
                {
                    return lastKnown;
                }

                await Task.Delay(timeout ?? Timeout.InfiniteTimeSpan, token ?? CancellationToken.None);
                throw new TaskCanceledException("No position within the timeout");
            }

            /// <summary>
            /// Refused while listening, as the plugin refuses it.
            /// </summary>
            public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false)
            {
                if (listening)
                {
                    throw new InvalidOperationException("Already listening");
                }

                listening = true;
                return Task.FromResult(true);
            }

            public Task<bool> StopListeningAsync()
            {
                listening = false;
                return Task.FromResult(true);
            }

            internal void SetPosition(Position position)
            {
                enabled = position != null;
                if (position != null)
                {
                    lastKnown = position;
                    if (listening)
                    {
                        PositionChanged?.Invoke(this, new PositionEventArgs(position));
                    }
                }
            }
        }
    }
}
