/*
 * Provides the login screen for a landscape Android app, a dialog that lists the users registered
 * on the device, and the row cell that draws each of those users. The activity restores the
 * remembered username on creation and wires its handlers in Configure. On submit it sends the
 * email, password, device key, chosen tenant and verify code through the mediator as an
 * AuthenticateUserCommand. The returned user decides the next step: show the verify-code field,
 * offer a tenant drop-down when no tenant is chosen yet, or link the device, load its
 * configuration and open the dashboard. The dialog publishes a UserSelectedMessage, and the
 * activity's subscription turns it into the email text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid;
using Torvevik.Core.Mobile.Droid.UI.ListViewAdapters;
using IdentityModel.OidcClient;
using Spotter.Common.Authentication;
using Spotter.Common.Devices;
using Spotter.Common.Tenants;
using Spotter.Common.Users;
using Spotter.Mobile.Core.Features.Users;
using Spotter.Mobile.Core.Mediator;
using Spotter.Mobile.Droid.Features.Dashboard;
using Spotter.Mobile.Droid.PlatformServices;


namespace Spotter.Mobile.Droid.Features.Login
{
    /// <summary>
    /// NoHistory keeps the activity off the back stack once another activity starts, so Back from
    /// the dashboard does not return here. AdjustPan pans the window instead of resizing it when
    /// the keyboard opens.
    /// </summary>
    [Activity(Label = "Login", NoHistory = true, ScreenOrientation = ScreenOrientation.SensorLandscape, WindowSoftInputMode = Android.Views.SoftInput.AdjustPan)]
    public class LoginActivity : BaseActivity
    {
        #region Fields

        private Auth0.OidcClient.Auth0Client _auth0Client;
        private LoginResult _loginResult;
        private Button btnLogin;
        private Button btnForgotPassword;
        private EditText txtEmail;
        private EditText txtPassword;
        private EditText txtVerifyCode;
        private TextView txtDeviceId;
        private TextView lblVerifyCode;
        private TextView lblIntro;
        private ImageView imgLogo;
        private ImageView imgPaperless;
        private CheckBox chkRemember;
        private RelativeLayout dropDownTenantsContainer;
        private Spinner dropDownTenants;
        private IFileStorageService fileStorageService;
        /// <summary>
        /// Read from key-value storage in OnCreate. Configure reads it only once, to decide whether
        /// the email field opens the registered-users dialog.
        /// </summary>
        private bool dropdownEnabled;
        /// <summary>
        /// -1 means no tenant has been chosen, and DoLogin then offers the tenant drop-down instead
        /// of finishing the login. A tenant name that matches nothing in availableTenants yields 0,
        /// not -1.
        /// </summary>
        private int selectedTenantId = -1;
        /// <summary>
        /// Filled from the authenticated user when no tenant was chosen. The spinner handler uses
        /// it to map a shown name back to its Id.
        /// </summary>
        private List<TenantDto> availableTenants;

        #endregion

        #region Implementations

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            fileStorageService = App.Resolve<IFileStorageService>();

            SetContentView(Resource.Layout.Login);

            this.btnLogin = FindViewById<Button>(Resource.Id.Login_btnLogin);
            this.btnForgotPassword = FindViewById<Button>(Resource.Id.Login_btnForgotPassword);
            this.txtEmail = FindViewById<EditText>(Resource.Id.Login_txtUserName);
            this.txtPassword = FindViewById<EditText>(Resource.Id.Login_txtPassword);
            this.txtDeviceId = FindViewById<TextView>(Resource.Id.Login_DeviceId);
            this.imgLogo = FindViewById<ImageView>(Resource.Id.Login_ImageViewLogo);
            this.chkRemember = FindViewById<CheckBox>(Resource.Id.Login_chkRemember);
            this.dropDownTenants = FindViewById<Spinner>(Resource.Id.Login_DropDownTenants);
            this.txtVerifyCode = FindViewById<EditText>(Resource.Id.Login_txtVerifyCode);
            this.lblVerifyCode = FindViewById<TextView>(Resource.Id.Login_lblVerifyCode);
            this.imgPaperless = FindViewById<ImageView>(Resource.Id.Login_ImageViewPaperLess);
            this.lblIntro = FindViewById<TextView>(Resource.Id.Login_lblIntro);
            this.dropDownTenantsContainer = FindViewById<RelativeLayout>(Resource.Id.Login_DropDownTenantsContainer);
            SetupUI();
            SetLogo();
            dropdownEnabled = Convert.ToBoolean(StorageService.GetByKey("LoginDropdownEnabled"));
            // This is the same preferences file and key that DoLogin writes when Remember is
            // checked. The null default leaves the email box empty on a first run.
            ISharedPreferences prefs = Android.App.Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
            txtEmail.Text = prefs.GetString("Username", null);

            AskPermissions();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The verify-code row is hidden every time the screen resumes. DoLogin shows it again
            // only when the server asks for a code.
            lblVerifyCode.Visibility = ViewStates.Gone;
            txtVerifyCode.Visibility = ViewStates.Gone;
        }

        private void SetupUI()
        {
            // The year comes from the device clock.
            txtDeviceId.Text = $"Copyright \u00A9{DateTime.Now.Year}.  All rights reserved.";

            // The HTML underline makes the button text look like a link.
            var forgotPasswordText = Android.Text.Html.FromHtml("<u>Forgot my password</u>");
            this.btnForgotPassword.SetText(forgotPasswordText, TextView.BufferType.Normal);
            this.btnForgotPassword.SetTypeface(FontProvider.OpenSansSemiBold, TypefaceStyle.Normal);

            this.lblIntro.SetTypeface(FontProvider.MontserratBold, TypefaceStyle.Normal);
        }

        /// <summary>
        /// Loads the tenant logo whose path is held in key-value storage, but only when the path is
        /// non-empty and the app is online. Any exception is swallowed, so a bad path or image
        /// leaves whatever logo the layout already shows.
        /// </summary>
        private void SetLogo()
        {
            try
            {
                DisplayMetrics displayMetrics = new DisplayMetrics();
                this.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);

                var logopath = fileStorageService.GetFullPath(StorageService.GetByKey("LogoPath"));
                if ((!string.IsNullOrEmpty(logopath)) && App.IsOnline)
                {
                    Android.Graphics.Drawables.BitmapDrawable bitmapDrawable = new Android.Graphics.Drawables.BitmapDrawable(logopath);

                    // Bitmap is null when the file cannot be decoded as an image. The layout's
                    // logo is then kept.
                    if (bitmapDrawable.Bitmap != null)
                    {
                        int width = bitmapDrawable.Bitmap.Width;
                        int height = bitmapDrawable.Bitmap.Height;

                        // Both axes are scaled by half the scaled density. For example, at a
                        // density of 3.0 a 200x100 logo becomes 300x150.
                        float scaleWidth = displayMetrics.ScaledDensity;
                        float scaleHeight = displayMetrics.ScaledDensity;

                        // create matrix for the manipulation
                        Matrix matrix = new Matrix();
                        // resize the bit map
                        matrix.PostScale(scaleWidth / 2, scaleHeight / 2);

                        // The last argument, true, filters the bitmap while scaling so the result
                        // is smoother.
                        Bitmap resizedBitmap = Bitmap.CreateBitmap(
                            bitmapDrawable.Bitmap, 0, 0, width,
                            height, matrix, true);

                        imgLogo.SetImageBitmap(resizedBitmap);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void Configure()
        {
            this.btnLogin.Click += SubmitClicked;
            this.btnForgotPassword.Click += ForgotPasswordClicked;
            this.txtPassword.KeyPress += HandlePasswordKeyPress;
            // The ItemSelected and UserSelectedMessage subscriptions are not removed in
            // Deconfigure, unlike the handlers undone there.
            this.dropDownTenants.ItemSelected += dropDownTenants_ItemSelected;
            // FillInEmail receives the message that LoginUsersFragment publishes when a user row
            // is tapped.
            Subscribe<UserSelectedMessage>(FillInEmail);
            // The tenant's configuration decides whether tapping the email box lists the users
            // registered on this device.
            if (dropdownEnabled)
            {
                this.txtEmail.Click += HandleUserFieldClick;
            }
        }

        /// <summary>
        /// Removing HandleUserFieldClick is harmless when Configure never added it, because
        /// removing an unsubscribed delegate from a C# event does nothing.
        /// </summary>
        protected override void Deconfigure()
        {
            this.btnLogin.Click -= SubmitClicked;
            this.btnForgotPassword.Click -= ForgotPasswordClicked;
            this.txtPassword.KeyPress -= HandlePasswordKeyPress;
            this.txtEmail.Click -= HandleUserFieldClick;
        }

        /// <summary>
        /// Runtime permission requests exist from Android 6 (M) onward; earlier versions grant
        /// permissions at install. Only the permissions not yet granted are collected, and they are
        /// asked for in one request with request code 1. No request is made when every permission
        /// is already granted.
        /// </summary>
        private void AskPermissions()
        {
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.M)
            {
                System.Collections.Specialized.StringCollection RequiredPermissions = new System.Collections.Specialized.StringCollection();

                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) != Permission.Granted)
                    RequiredPermissions.Add(Android.Manifest.Permission.Camera);

                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) != Permission.Granted)
                    RequiredPermissions.Add(Android.Manifest.Permission.AccessFineLocation);

                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadExternalStorage) != Permission.Granted)
                    RequiredPermissions.Add(Android.Manifest.Permission.ReadExternalStorage);

                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) != Permission.Granted)
                    RequiredPermissions.Add(Android.Manifest.Permission.WriteExternalStorage);

                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.RecordAudio) != Permission.Granted)
                    RequiredPermissions.Add(Android.Manifest.Permission.RecordAudio);

                if (RequiredPermissions.Count > 0)
                {
                    string[] PermissionsArray = new string[RequiredPermissions.Count];

                    RequiredPermissions.CopyTo(PermissionsArray, 0);

                    ActivityCompat.RequestPermissions(this, PermissionsArray, 1);
                }
            }
        }

        /// <summary>
        /// Maps the shown tenant name back to its Id. If two tenants share a name, the first match
        /// wins, and a name with no match sets the Id to 0.
        /// </summary>
        private void dropDownTenants_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spinner = (Spinner)sender;

            if (availableTenants != null && availableTenants.Count > 0)
            {

                string selectedTenantName = spinner.GetItemAtPosition(e.Position).ToString();

                this.selectedTenantId = availableTenants.Where(c => c.Name.Equals(selectedTenantName)).Select(c => c.Id).FirstOrDefault();
            }
        }
        /// <summary>
        /// Click handlers must return void, so this handler is async void and awaits the whole
        /// login flow.
        /// </summary>
        private async void SubmitClicked(object sender, System.EventArgs e)
        {
            await DoLogin();
        }

        private void ForgotPasswordClicked(object sender, EventArgs e)
        {
            // Opens the account management page in whatever app handles a view intent, usually the
            // browser.
            var uri = Android.Net.Uri.Parse(AppSettings.ManageUserUrl);
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        private async Task Auth0Login()
        {
            _auth0Client = new Auth0.OidcClient.Auth0Client(
                new Auth0.OidcClient.Auth0ClientOptions
                {
                    Domain = AppSettings.Auth0_Domain,
                    ClientId = AppSettings.Auth0_ClientId,
                    Scope = "openid profile"
                });

            _loginResult = await _auth0Client.LoginAsync();

            if (!_loginResult.IsError)
            {
                string name = _loginResult.User.Identity.Name;
                string idToken = _loginResult.IdentityToken;
                string accessToken = _loginResult.AccessToken;
                string refreshToken = _loginResult.RefreshToken;


                var sb = new StringBuilder();
                foreach (var claim in _loginResult.User.Claims)
                {
                    sb.AppendLine(claim.Type + " = " + claim.Value);
                }
            }
        }



        /// <summary>
        /// Runs one login step; the user may need several passes through it. The first pass uses
        /// email and password, a later one the verify code, and another the tenant choice, while
        /// the hidden fields keep their text between passes. When no user comes back, only the
        /// button is re-enabled and the screen is left as it was.
        /// </summary>
        private async Task DoLogin()
        {
            // The button stays disabled while the request runs, which blocks a second submit, and
            // is re-enabled at the end whatever the outcome.
            btnLogin.Enabled = false;
            Progress.ShowLoading(this);
            UserDto user = null;
            // Save the username in chkRemember is selected
            if (chkRemember.Checked)
            {
                ISharedPreferences prefs = Android.App.Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
                ISharedPreferencesEditor prefEditor = prefs.Edit();
                prefEditor.PutString("Username", txtEmail.Text);
                prefEditor.Commit();
            }

            // An empty code field is sent as 0, and so is any other text that is not a number,
            // which the server refuses as a wrong code.
            if (txtVerifyCode.Text == "")
            {
                txtVerifyCode.Text = "0";
            }

            // user stays null unless the mediator invokes this callback with a result.
            await Mediator.ExecuteAsync(new AuthenticateUserCommand
            {
                EmailAddress = txtEmail.Text,
                Password = txtPassword.Text,
                DeviceKey = App.DeviceKey,
                TenantId = selectedTenantId,
                PEVerifyCode = int.TryParse(txtVerifyCode.Text, out var verifyCode) ? verifyCode : 0
            }, (result) =>
            {
                user = result.Result;
            });

            Progress.Dismiss(this);

            if (user != null)
            {
                // The code field is cleared so the "0" placeholder is not shown. The email and
                // password fields are hidden but keep their text, so the next submit sends the
                // same credentials together with the typed code.
                if (user.PEVerifyCodeRequired)
                {
                    txtVerifyCode.Text = "";
                    txtEmail.Visibility = ViewStates.Gone;
                    txtPassword.Visibility = ViewStates.Gone;
                    lblVerifyCode.Visibility = ViewStates.Visible;
                    txtVerifyCode.Visibility = ViewStates.Visible;
                }
                else
                {
                    txtEmail.Visibility = ViewStates.Visible;
                    txtPassword.Visibility = ViewStates.Visible;
                    lblVerifyCode.Visibility = ViewStates.Gone;
                    txtVerifyCode.Visibility = ViewStates.Gone;
                }

                // The steps run in order. The dashboard opens only from LoadConfiguration's
                // callback, after the device has been checked or linked.
                if (selectedTenantId != -1)
                {
                    App.Logger.Track("Authenticated", null, null);
                    await Mediator.ExecuteAsync(new IdentifyInsightsUserCommand());

                    await LinkDevice();

                    await LoadConfiguration();
                }
                else
                {
                    // Second phase: pressing Continue calls DoLogin again, now with the tenant Id
                    // that the spinner handler set.
                    this.btnLogin.Text = "Continue";
                    dropDownTenantsContainer.Visibility = ViewStates.Visible;
                    availableTenants = user.AvailableTenants;
                    var data = new List<string>();
                    // The names are added in the same order as availableTenants, so spinner
                    // positions line up with that list.
                    for (int icount = 0; icount < availableTenants.Count; icount++)
                    {
                        data.Add(availableTenants[icount].Name);
                    }

                    // The same item layout serves both the closed spinner and its drop-down rows.
                    var adapter = new ArrayAdapter(this, Resource.Layout.spinner_item, data);
                    adapter.SetDropDownViewResource(Resource.Layout.spinner_item);

                    dropDownTenants.Adapter = adapter;
                }
            }

            btnLogin.Enabled = true;
        }

        /// <summary>
        /// Asks for the devices registered under this device key. An empty result means the key is
        /// unknown, and SaveDeviceCommand then registers it.
        /// </summary>
        private async Task LinkDevice()
        {
            bool needsSync = false;

            await Mediator.RequestAsync(new GetDevicesQuery { DeviceKey = App.DeviceKey }, result =>
            {
                // If there are no results, might have to re-sync the device key.
                needsSync = result.FirstOrDefault() == null;
            });

            if (needsSync)
            {
                await Mediator.ExecuteAsync(new SaveDeviceCommand { DeviceKey = App.DeviceKey }, x =>
                {
                    App.Logger.Track("Device linked", null, null);
                });
            }
            else
            {
                App.Logger.Track("Device already linked", null, null);
            }
        }

        /// <summary>
        /// The configuration result is not read here. Reaching the callback is what opens the
        /// dashboard, and because of NoHistory the login screen then leaves the back stack.
        /// </summary>
        private async Task LoadConfiguration()
        {
            await Mediator.RequestAsync(new GetDeviceConfigurationQuery { DeviceKey = App.DeviceKey, PlatformName = "Android" }, result =>
            {
                App.Logger.Track("Configuration loaded - launching dashboard", null, null);
                LaunchIntent<DashboardActivity>();
            });
        }

        /// <summary>
        /// Handled starts false so every other key reaches the password field as usual. Only an
        /// Enter key-down is consumed, and it starts the same login path as the button.
        /// </summary>
        private void HandlePasswordKeyPress(object sender, View.KeyEventArgs e)
        {
            e.Handled = false;
            if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter)
            {
                e.Handled = true;
                DoLogin();
            }
        }

        private void HandleUserFieldClick(object sender, EventArgs e)
        {
            // The dialog comes from the container, which supplies the mediator and storage service
            // its constructor takes.
            ShowModal(App.Resolve<LoginUsersFragment>());
        }

        private void FillInEmail(UserSelectedMessage message)
        {
            // Only the email is filled in; the password still has to be typed.
            txtEmail.Text = message.User.EmailAddress;
        }

        #endregion


    }

    /// <summary>
    /// Lets the user pick a registered user for the stored tenant instead of typing an email. The
    /// pick is sent to the login screen through the messenger rather than by a direct call.
    /// </summary>
    public class LoginUsersFragment : BaseDialogFragment
    {
        #region Fields

        private ListView tblUsers;
        private List<LoginUserDto> userDtos;
        private Button btnCancel;
        private readonly IAsyncMediator mediator;
        private readonly IKeyValueStorageService storageService;
        private ObjectCellListViewAdapter<LoginUserDto, LoginUserCell> adapter;

        #endregion

        #region Constructor

        public LoginUsersFragment(IAsyncMediator mediator, IKeyValueStorageService storageService)
        {
            this.storageService = storageService;
            this.mediator = mediator;
        }

        #endregion

        #region Implementations

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.SetTitle("REGISTERED USERS");

            var view = GetView(container, Resource.Layout.Login_UserSelectListView);

            this.tblUsers = view.FindViewById<ListView>(Resource.Id.UserSelectionView_UsersListView);
            this.btnCancel = view.FindViewById<Button>(Resource.Id.UserSelectionView_CancelButton);

            // The view is inflated and its controls are found before the base call. The base
            // call's return value is ignored, and the locally inflated view is returned.
            base.OnCreateView(inflater, container, savedInstanceState);

            // The adapter starts with an empty list, and LoadUsers fills it after every resume.
            tblUsers.Adapter = adapter = new ObjectCellListViewAdapter<LoginUserDto, LoginUserCell>(Torvevik.Core.Mobile.Droid.Configuration.AppState.CurrentActivity, new List<LoginUserDto>());
            return view;
        }

        /// <summary>
        /// Handlers are attached on resume and detached on pause, so they are never doubled. The
        /// user list is reloaded on each resume.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            tblUsers.ItemClick += UserSelected;
            this.btnCancel.Click += DismissModal;
            LoadUsers();
        }

        public override void OnPause()
        {
            base.OnPause();
            tblUsers.ItemClick -= UserSelected;
            this.btnCancel.Click -= DismissModal;
        }

        #endregion


        #region Events

        /// <summary>
        /// The tenant Id is parsed with int.Parse, so a missing or non-numeric stored value throws
        /// before any query is made. A null query result becomes an empty list, so the adapter
        /// always receives a list.
        /// </summary>
        private async void LoadUsers()
        {
            Progress.ShowLoading(Torvevik.Core.Mobile.Droid.Configuration.AppState.CurrentActivity);

            var tenantId = int.Parse(storageService.GetByKey("TenantId"));

            await mediator.RequestAsync(new GetLoginUsersQuery { DeviceKey = App.DeviceKey, TenantId = tenantId }, result =>
            {
                userDtos = result ?? new List<LoginUserDto>();
            });

            adapter.SetItems(userDtos);
            adapter.NotifyDataSetChanged();

            Progress.Dismiss(Torvevik.Core.Mobile.Droid.Configuration.AppState.CurrentActivity);
        }

        private void UserSelected(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position indexes userDtos directly. This works because the adapter was given that
            // same list in LoadUsers.
            Messenger.Publish(new UserSelectedMessage(userDtos[e.Position]));
            Dismiss();
        }

        private void DismissModal(object sender, EventArgs e)
        {
            Dismiss();
        }

        #endregion  
    }

    /// <summary>
    /// Draws one registered-user row. The view holder keeps the label found once per row view, and
    /// each bound item sets only its Name. Note that the row shows the Name, while selecting it
    /// fills the login screen with the EmailAddress.
    /// </summary>
    public class LoginUserCell : BaseListViewCell<LoginUserDto>
    {
        #region Fields

        private TextView lblUserName;

        #endregion

        public override int GetLayoutId()
        {
            return Resource.Layout.Login_UserRow;
        }

        public override void InitializeViewHolder(View view)
        {
            this.lblUserName = view.FindViewById<TextView>(Resource.Id.LoginUser_txtUserName);
        }

        protected override void OnItemBound()
        {
            this.lblUserName.Text = this.CurrentItem.Name;
        }
    }
}
