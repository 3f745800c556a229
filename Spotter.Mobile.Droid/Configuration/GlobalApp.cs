using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid.Configuration;
using Torvevik.Core.Mobile.Droid.PlatformComponents;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Plugin.CurrentActivity;
using SimpleInjector;
using Spotter.Mobile.Core.Features.Logging;
using Spotter.Mobile.Droid.Features.Login;
using Environment = System.Environment;

namespace Spotter.Mobile.Droid.Configuration
{
    [global::Android.App.Application]
    public class GlobalApp : CoreApplication
    {
        public GlobalApp(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {

        }

        public override void OnCreate()
        {
            base.OnCreate();

            var container = IocConfiguration.Configure();

			#if !DEBUG
            AppCenter.Start("YOUR_APP_CENTER_SECRET",
				  typeof(Analytics), typeof(Crashes));
			#endif
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

            var environment = (string)PackageManager.GetApplicationInfo(ApplicationContext.PackageName, PackageInfoFlags.MetaData).MetaData.Get("Environment");
            App.Configure(container.GetInstance<IReachability>(),
                container.GetInstance<IRollingInsightsLogger>(), container.GetInstance<IKeyValueStorageService>(),
                container.GetInstance<global::Torvevik.Core.Common.PubSub.IMessenger>(), () => LogoutAction(), () => OpenSettingsAction(), () => EnableWakeLockAction(), () => DisableWakeLockAction(),
                container.GetInstance, "Android", environment);


            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                App.Logger.LogError(e.ExceptionObject.ToString());
                Environment.Exit(0);
            };

            FontsOverride.SetDefaultFont(this, "MONOSPACE", "fonts/OpenSans-SemiBold.ttf");
            FontsOverride.SetDefaultFont(this, "SANS_SERIF", "fonts/OpenSans-Bold.ttf");
            

            CrossCurrentActivity.Current.Init(this);
        }

        private void LogoutAction()
        {
            var activity = AppState.CurrentActivity;
            var intent = new Intent(activity, typeof(LoginActivity));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            StartActivity(intent);
            activity.Finish();
        }

        /// <summary>
        /// The app's own page in the phone's settings, where its permissions (location) are turned on.
        /// </summary>
        private void OpenSettingsAction()
        {
            var intent = new Intent(global::Android.Provider.Settings.ActionApplicationDetailsSettings, global::Android.Net.Uri.Parse("package:" + PackageName));
            intent.SetFlags(ActivityFlags.NewTask);
            StartActivity(intent);
        }

        private void EnableWakeLockAction()
        {
        }

        private void DisableWakeLockAction()
        {
        }

    }
}
