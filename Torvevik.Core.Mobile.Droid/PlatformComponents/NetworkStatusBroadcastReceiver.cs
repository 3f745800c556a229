using System;
using Android.Content;

namespace Torvevik.Core.Mobile.Droid.PlatformComponents
{
    /// <summary>
    /// Raises ConnectionStatusChanged for each connectivity broadcast it is registered for.
    /// </summary>
    public class NetworkStatusBroadcastReceiver : BroadcastReceiver
    {
        public event EventHandler ConnectionStatusChanged;

        public override void OnReceive(Context context, Intent intent)
        {
            ConnectionStatusChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
