/*
 * Runs the settings dialog: an auto-sync toggle, the device's friendly name, and an admin section
 * revealed from stored roles. Button handlers are attached in OnResume and detached in OnPause, so
 * each resume also rereads the roles and reloads the settings. Loading asks the mediator for the
 * device configuration and reads the stored auto-sync flag. Saving writes that flag to two stores,
 * calls EnqueueAll when auto-sync is being switched on, and sends the friendly name only for
 * admins. Unlinking runs a delete-device command whose callback logs out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid.Configuration;
using Newtonsoft.Json;
using Spotter.Common.Devices;
using Spotter.Common.Users;
using Spotter.Mobile.Core.Features;
using Spotter.Mobile.Core.Features.Device;
using Spotter.Mobile.Core.Features.Inspections.Syncing;
using Spotter.Mobile.Core.Mediator;
using Spotter.Mobile.Core.PlatformServices;
using Spotter.Mobile.Droid.Features.Components;

namespace Spotter.Mobile.Droid.Features.Dashboard
{
    public class SettingsFragment : BaseDialogFragment
    {
        private FontAwesomeButton btnAutoSync;
        private Button btnSave;
        private Button btnUnlink;
        private Button btnCancel;
        private Button btnResetPassword;
        private TextView txtFriendlyName;
        private LinearLayout layoutAdmin;

        /// <summary>
        /// Set in OnResume from the stored roles; it decides whether the admin layout is shown and
        /// whether saving sends the friendly name.
        /// </summary>
        private bool isAdmin;

        private readonly IAsyncMediator mediator;
        private readonly IKeyValueStorageService storageService;
        private readonly IInspectionSyncManager syncManager;
        private readonly IConfirmableAlertView alertView;

        /// <summary>
        /// Dependencies arrive through the constructor, whereas the other dialogs here resolve
        /// theirs from App.
        /// </summary>
        public SettingsFragment(
            IAsyncMediator mediator,
            IKeyValueStorageService storageService,
            IInspectionSyncManager syncManager,
            IConfirmableAlertView alertView)
        {
            this.storageService = storageService;
            this.mediator = mediator;
            this.syncManager = syncManager;
            this.alertView = alertView;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_settings);

            btnAutoSync = view.FindViewById<FontAwesomeButton>(Resource.Id.btnAutoSync);
            btnSave = view.FindViewById<Button>(Resource.Id.btnSave);
            btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);
            btnUnlink = view.FindViewById<Button>(Resource.Id.btnUnlink);
            btnResetPassword = view.FindViewById<Button>(Resource.Id.btnResetPassword);
            txtFriendlyName = view.FindViewById<TextView>(Resource.Id.txtFriendlyName);
            layoutAdmin = view.FindViewById<LinearLayout>(Resource.Id.layoutAdmin);

            base.OnCreateView(inflater, container, savedInstanceState);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Subscribing here and removing the same handlers in OnPause keeps one handler per
            // button, however often the dialog is paused and resumed.
            btnSave.Click += HandleSaveClick;
            btnUnlink.Click += HandleUnlinkClick;
            btnCancel.Click += CancelClicked;
            btnAutoSync.Click += HandleAutoSyncClick;
            btnResetPassword.Click += HandleResetClick;

            // Roles are stored as JSON text; a missing, empty or null value leaves no roles.
            var rolesValue = storageService.GetByKey("UserRoles");
            var roles = new List<RoleDto>();
            using (StringReader reader = new StringReader(rolesValue ?? ""))
            using (JsonTextReader jsonReader = new JsonTextReader(reader) { SupportMultipleContent = true })
            {
                var serializer = new JsonSerializer();

                roles = serializer.Deserialize<List<RoleDto>>(jsonReader) ?? roles;
            }

            // Matching is exact and case-sensitive: a role named Admin shows the admin section,
            // one named admin does not.
            isAdmin = roles.Any(x => new[] { "Admin" }.Contains(x.Name));
            layoutAdmin.Visibility = isAdmin ? ViewStates.Visible : ViewStates.Gone;

            // Not awaited; LoadSettings carries on after OnResume returns and shows and dismisses
            // its own loading indicator.
            LoadSettings();
        }

        private void CancelClicked(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void HandleUnlinkClick(object sender, EventArgs e)
        {
            // Only Yes is mapped to an action, Unlink; No carries none.
            alertView.ShowConfirm("Are you sure you want to un-link this device? Doing so will log you out.", new Dictionary<string, Action>
            {
                { "Yes", Unlink }
            }, "Are You Sure?", "No");
        }

        private void HandleAutoSyncClick(object sender, EventArgs e)
        {
            // Only the button's Selected state changes here; nothing is stored until Save is
            // pressed.
            btnAutoSync.Selected = !btnAutoSync.Selected;
            SetAutoSyncState();
        }

        private void HandleResetClick(object sender, EventArgs e)
        {
            // Opens the account-management address in whatever app handles viewing that URI.
            var uri = Android.Net.Uri.Parse(AppSettings.ManageUserUrl);
            var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);
            this.StartActivity(intent);
        }

        private async void Unlink()
        {
            App.Logger.Track("Unlinking device", "DeviceKey", App.DeviceKey.ToString());

            Progress.ShowLoading(AppState.CurrentActivity);

            // Logout sits in the callback given to ExecuteAsync for the delete command, not after
            // the await; the loading indicator is dismissed once the await completes.
            await mediator.ExecuteAsync(new DeleteDeviceCommand
            {
                DeviceKey = App.DeviceKey
            }, x =>
            {
                App.Logout();
            });

            Progress.Dismiss(AppState.CurrentActivity);
        }

        public override void OnPause()
        {
            base.OnPause();

            btnSave.Click -= HandleSaveClick;
            btnUnlink.Click -= HandleUnlinkClick;
            btnCancel.Click -= CancelClicked;
            btnAutoSync.Click -= HandleAutoSyncClick;
            btnResetPassword.Click -= HandleResetClick;
        }

        private async void LoadSettings()
        {
            App.Logger.Track("Loading settings");

            Progress.ShowLoading(AppState.CurrentActivity);

            // Stays null if the query callback never runs, in which case the friendly-name field
            // keeps its current text.
            DeviceConfigurationDto configuration = null;

            await mediator.RequestAsync(new GetDeviceConfigurationQuery
            {
                DeviceKey = App.DeviceKey,
                PlatformName = "Android"
            }, result =>
            {
                configuration = result;
            });

            if (configuration != null)
            {
                txtFriendlyName.Text = configuration.FriendlyName;
            }

            // Save writes bool.ToString(), giving True or False; a null value converts to false.
            var autoSync = Convert.ToBoolean(storageService.GetByKey("AutoSyncEnabled"));
            btnAutoSync.Selected = autoSync;
            // Called after setting Selected so the icon text and colour match the loaded value.
            SetAutoSyncState();

            Progress.Dismiss(AppState.CurrentActivity);
        }

        private void SetAutoSyncState()
        {
            // Selected shows the icon_on string in white; unselected shows icon_off in the
            // text_gray colour.
            btnAutoSync.Text = btnAutoSync.Selected ? AppState.CurrentActivity.Resources.GetString(Resource.String.icon_on) : AppState.CurrentActivity.Resources.GetString(Resource.String.icon_off);
            btnAutoSync.SetTextColor(btnAutoSync.Selected ? Android.Graphics.Color.White : AppState.CurrentActivity.Resources.GetColor(Resource.Color.text_gray));
        }

        private async void HandleSaveClick(object sender, EventArgs e)
        {
            App.Logger.Track("Saving settings");

            Progress.ShowLoading(AppState.CurrentActivity);

            // If toggled on, also save them.  We can only have this if they are logged in, so do not bother to check
            if (!syncManager.IsAutoSyncEnabled && btnAutoSync.Selected)
            {
                // Reached only when the sync manager reports auto-sync disabled and the toggle is
                // selected; every other combination skips queuing.
                syncManager.EnqueueAll(false);
            }

            // The flag goes to two stores: this key-value storage, which LoadSettings reads back,
            // and the MyApp shared preferences below.
            storageService.Store("AutoSyncEnabled", btnAutoSync.Selected.ToString());

            var prefs = Android.App.Application.Context.GetSharedPreferences("MyApp", Android.Content.FileCreationMode.Private);
            var prefEditor = prefs.Edit();
            prefEditor.PutString("AutoSyncEnabled", btnAutoSync.Selected.ToString());
            // Commit writes the edit synchronously.
            prefEditor.Commit();

            // Non-admins skip this, so an edited name is neither sent nor stored locally.
            if (isAdmin)
            {
                await mediator.ExecuteAsync(new SaveDeviceCommand
                {
                    DeviceKey = App.DeviceKey,
                    FriendlyName = txtFriendlyName.Text
                }, x =>
                {
                    // The local FriendlyName copy is stored only from inside the command's
                    // callback.
                    storageService.Store("FriendlyName", txtFriendlyName.Text);
                });
            }

            Dismiss();

            Progress.Dismiss(AppState.CurrentActivity);
        }
    }
}
