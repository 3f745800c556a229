/*
 * Launch screen that, each time it resumes, makes sure a device key is set, runs data migrations,
 * then opens the dashboard or the login screen depending on login state. NoHistory keeps it off
 * the back stack.
 */
using System;
using Android.App;
using Android.Runtime;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Torvevik.Core.Common.Mediator;
using Spotter.Mobile.Core.Features.Device;
using Spotter.Mobile.Core.Features.Migrations;

namespace Spotter.Mobile.Droid.Features.Splash
{
    [Activity(MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_splash);

            App.Logger.Track("Started");
        }

        protected override async void OnResume()
        {
            base.OnResume();

            SetDeviceKey();

            await Migrator.Migrate();

            // Being logged in but offline still leads to the dashboard; being logged out always
            // leads to login, whatever the connection.
            if (App.IsLoggedIn())
            {
                if (App.IsOnline)
                {
                    if (App.IsLoggedIn())
                    {
                        App.Logger.Track("Logged in - launching dashboard");

                        LaunchIntent<Dashboard.DashboardActivity>();
                    }
                }
                else
                {
                    App.Logger.Track("Offline - launching dashboard");

                    LaunchIntent<Dashboard.DashboardActivity>();
                }
            }
            else
            {
                App.Logger.Track("Not logged in - launching login");

                LaunchIntent<Login.LoginActivity>();
            }

            // Runs after the navigation choice and independently of it, whenever the tenant has
            // location enabled.
            if (App.LocationManager.IsTenantEnabled)
            {
                App.LocationManager.StartUpdatingLocation(true);
            }
        }

        private void SetDeviceKey()
        {
            var deviceKey = StorageService.GetByKey("DeviceKey");

            // A missing or empty stored key counts as Guid.Empty, and that sends it to generation
            // below; text that is not a GUID makes Guid.Parse throw.
            Guid deviceKeyValue = string.IsNullOrEmpty(deviceKey) ? Guid.Empty : Guid.Parse(deviceKey);

            if (deviceKeyValue == Guid.Empty)
            {
                // The generated key is read here before App.DeviceKey is assigned, ahead of the
                // migration and navigation steps in OnResume.
                deviceKeyValue = Mediator.Execute(new GenerateDeviceKeyCommand()).Result;
            }

            App.DeviceKey = deviceKeyValue;
        }
    }
}
