using System;
using Android.App;
using Android.Runtime;
using Torvevik.Core.Mobile.Droid.Configuration;

namespace Torvevik.Core.Mobile.Droid.PlatformComponents
{
    public class CoreApplication : Application
    {
        public CoreApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// Sets AppState.Application first, since the app's configuration uses it.
        /// </summary>
        public override void OnCreate()
        {
            AppState.Application = this;
            base.OnCreate();
        }
    }
}
