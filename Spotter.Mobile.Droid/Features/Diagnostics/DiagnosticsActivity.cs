using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid.Configuration;
using Spotter.Common.Diagnostics;
using Spotter.Mobile.Core.Features.Inspections;

namespace Spotter.Mobile.Droid.Features.Diagnostics
{
    /// <summary>
    /// What support needs to know about this device (DiagnosticInfoDto's fields), the ways to send
    /// that, the log and the database to the server, and the way to delete the user's local data.
    /// </summary>
    [Activity(Label = "Diagnostics")]
    public class DiagnosticsActivity : BaseActivity
    {
        private DiagnosticInfoDto info;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_diagnostics);

            int.TryParse(StorageService.GetByKey("TenantId"), out var tenantId);
            info = new DiagnosticInfoDto
            {
                Username = StorageService.GetByKey("UserEmailAddress"),
                TenantId = tenantId,
                OsVersion = "Android " + Build.VERSION.Release,
                AppVersion = PackageManager.GetPackageInfo(PackageName, 0).VersionName,
                ApiUrl = AppSettings.ApiUrl,
                DeviceKey = App.DeviceKey.ToString(),
                FriendlyName = StorageService.GetByKey("FriendlyName")
            };

            FindViewById<TextView>(Resource.Id.lblUsername).Text = info.Username;
            FindViewById<TextView>(Resource.Id.lblTenant).Text = info.TenantId.ToString();
            FindViewById<TextView>(Resource.Id.lblOsVersion).Text = info.OsVersion;
            FindViewById<TextView>(Resource.Id.lblAppVersion).Text = info.AppVersion;
            FindViewById<TextView>(Resource.Id.lblApiUrl).Text = info.ApiUrl;
            FindViewById<TextView>(Resource.Id.lblDeviceKey).Text = info.DeviceKey;
            FindViewById<TextView>(Resource.Id.lblFriendlyName).Text = info.FriendlyName;

            FindViewById<Button>(Resource.Id.btnDone).Click += (s, e) => Finish();
            FindViewById<Button>(Resource.Id.btnSendInfo).Click += (s, e) => Send(new SendDiagnosticInfoCommand { DiagnosticInfo = info });
            FindViewById<Button>(Resource.Id.btnSendLogs).Click += (s, e) => Send(new SendDiagnosticLogsCommand());
            FindViewById<Button>(Resource.Id.btnSendDb).Click += (s, e) => Send(new SendDiagnosticDbCommand());
            FindViewById<Button>(Resource.Id.btnDeleteLocalData).Click += (s, e) => App.Resolve<IMessenger>().Publish(new DeleteLocalDataMessage());

            // The messenger keeps subscriptions for good, so the handler acts only while this
            // screen is in front.
            Subscribe<DeleteLocalDataMessage>(ConfirmDeleteLocalData);
            ApplyTenantColors(FindViewById<View>(Resource.Id.layoutHeader));
        }

        /// <summary>
        /// The handlers fill in the email, log and database themselves and give their own alerts.
        /// </summary>
        private async void Send(Torvevik.Core.Common.Commands.ICommand command)
        {
            Progress.ShowLoading(this);
            await Mediator.ExecuteAsync(command);
            Progress.Dismiss(this);
        }

        private void ConfirmDeleteLocalData(DeleteLocalDataMessage message)
        {
            if (AppState.CurrentActivity != this)
            {
                return;
            }

            AlertView.ShowConfirm("Delete the inspections stored on this device, with their photos, videos and signatures? Anything not synced is lost.",
                new Dictionary<string, Action> { { "Yes", DeleteLocalData } }, "Are You Sure?", "No");
        }

        /// <summary>
        /// Removes the signed-in user's local inspections and their media files.
        /// </summary>
        private async void DeleteLocalData()
        {
            var inspections = new List<Inspection>();
            await Mediator.RequestAsync(new GetInspectionsQuery(), result => inspections = result);

            foreach (var inspection in inspections)
            {
                await DeleteLocalInspection(inspection);
            }

            App.Logger.Track("Local Data Deleted");
            App.CurrentInspection = null;
            AlertView.ShowConfirm($"{inspections.Count} local inspection(s) deleted.", null, "Success", "OK", ShowDashboard);
        }

        /// <summary>
        /// Back to the dashboard, closing whatever was open above it (a deleted inspection).
        /// </summary>
        private void ShowDashboard()
        {
            var intent = new Intent(this, typeof(Dashboard.DashboardActivity));
            intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            StartActivity(intent);
        }
    }
}
