/*
 * Checks the sign-in screen: choosing a tenant, wrong passwords, verification codes, the
 * forgotten-password link, remembering the email and the logo and user list shown after signing
 * out. Start opens a device on a storage folder, and a second Start on the same folder acts as a
 * restart that keeps the device's data. Credentials enters an email and password, and the test
 * reads the result from the screen, the key-value storage or the fixture's store.
 */
using System;
using System.IO;
using System.Linq;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Xunit;

namespace Spotter.Tests.Droid
{
    /// <summary>
    /// Shares the single DeviceFixture with the other Device collection classes and never runs in
    /// parallel with them.
    /// </summary>
    [Collection("Device")]
    public class LoginTests
    {
        /// <summary>
        /// Alert shown for every refused sign-in in these tests.
        /// </summary>
        private const string AccessAlert = "You do not have access to perform this request.";
        private readonly DeviceFixture fixture;

        public LoginTests(DeviceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void SigningInListsTheTenantsThenLinksTheDeviceAndASecondStartOpensTheDashboard()
        {
            var folder = DeviceFixture.NewFolder();
            using (var device = DeviceFixture.Start(folder))
            {
                // A user in two tenants is shown both in the dropdown, and the button reads
                // Continue instead of Login.
                DeviceFixture.Credentials(device, "sam@example.com", "shared2");
                var screen = device.Screen();
                Assert.Contains("Login_btnLogin  Button  \"Continue\"", screen);
                Assert.Contains("0: North Harbour Surveys", screen);
                Assert.Contains("1: Ridge Line Inspections", screen);

                // Index 1 in the dropdown is the tenant with id 2, as the store and storage checks
                // below show.
                device.Run("pick Login_DropDownTenants 1");
                device.Run("tap Login_btnLogin");
                Assert.StartsWith("[DashboardActivity]", device.Screen());
                // The server now links this device's key to tenant 2.
                Assert.Contains(fixture.Api.Store.Devices, x => x.TenantId == 2 && x.DeviceKey == App.DeviceKey);
                Assert.Equal("2", App.Resolve<IKeyValueStorageService>().GetByKey("TenantId"));
            }

            // A restart on the same folder goes straight to the dashboard.
            using (var device = DeviceFixture.Start(folder))
            {
                Assert.StartsWith("[DashboardActivity]", device.Screen());
            }
        }

        [Fact]
        public void AWrongPasswordKeepsTheFormAndShowsTheAccessAlertAndRememberMeKeepsTheEmail()
        {
            var folder = DeviceFixture.NewFolder();
            using (var device = DeviceFixture.Start(folder))
            {
                // Remember me is ticked before the failed attempt; the email is still kept on the
                // next start.
                device.Run("tap Login_chkRemember");
                DeviceFixture.Credentials(device, "alice@example.com", "wrong");
                var screen = device.Screen();
                Assert.Contains(AccessAlert, screen);
                Assert.Contains("Login_txtPassword  EditText  \"wrong\"", screen);
                // After the refusal the form stays filled in and the button still reads Login.
                Assert.Contains("Login_btnLogin  Button  \"Login\"", screen);
                // The empty verification box went out as 0.
                Assert.Contains("Login_txtVerifyCode  EditText  \"0\"  hidden", screen);
                Assert.False(App.IsLoggedIn());
            }

            using (var device = DeviceFixture.Start(folder))
            {
                Assert.Contains("Login_txtUserName  EditText  \"alice@example.com\"", device.Screen());
            }
        }

        [Fact]
        public void AUserWithAVerificationCodeIsAskedForItAndOnlyTheRightCodeGoesThrough()
        {
            using (var device = DeviceFixture.Start(DeviceFixture.NewFolder()))
            {
                DeviceFixture.Credentials(device, "vera@example.com", "ridge3");
                var screen = device.Screen();
                Assert.Contains("Login_txtUserName  EditText  \"vera@example.com\"  hidden", screen);
                Assert.Contains("Login_txtPassword  EditText  \"ridge3\"  hidden", screen);
                // A user with a verification code sees the email and password fields hidden and an
                // empty code box.
                Assert.Contains("Login_txtVerifyCode  EditText  hint \"Code\"\n", screen);

                device.Run("pick Login_DropDownTenants 0");
                device.Run("type Login_txtVerifyCode 111111");
                device.Run("tap Login_btnLogin");
                // A wrong six-digit code is refused.
                Assert.Contains(AccessAlert, device.Screen());

                device.Run("tap CancelButton");
                // A code that is no number is refused too, once the first alert's 2 s have passed.
                device.Run("wait 2100");
                device.Run("type Login_txtVerifyCode 48291a");
                device.Run("tap Login_btnLogin");
                Assert.Contains(AccessAlert, device.Screen());

                device.Run("tap CancelButton");
                device.Run("type Login_txtVerifyCode 482913");
                device.Run("tap Login_btnLogin");
                // Only the right code gets through to the dashboard.
                Assert.StartsWith("[DashboardActivity]", device.Screen());
            }
        }

        [Fact]
        public void ForgotMyPasswordOpensTheManageUserAddress()
        {
            var output = new StringWriter();
            using (var device = DeviceFixture.Start(DeviceFixture.NewFolder(), output))
            {
                device.Run("tap Login_btnForgotPassword");
                // The link opens the API's account/manage page through a VIEW intent captured in
                // output.
                Assert.Contains("* intent: VIEW " + fixture.Api.Url + "account/manage", output.ToString());
            }
        }

        [Fact]
        public void AfterSignOutTheLoginShowsTheTenantLogoAndTheEmailBoxListsTheUsersOnlyWhereTheTenantAllowsIt()
        {
            using (var device = DeviceFixture.SignIn("sam@example.com", "shared2"))
            {
                device.Run("tap btnLogout");

                var screen = device.Screen();
                Assert.StartsWith("[LoginActivity]", screen);
                // After signing out, the login screen shows the tenant's logo.
                Assert.Contains("Login_ImageViewLogo  ImageView  image", screen);
                device.Run("tap Login_txtUserName");
                screen = device.Screen();
                Assert.Contains("[dialog LoginUsersFragment]", screen);
                // Tapping the email box opens the list of users on this device.
                Assert.Contains("0: Sam", screen);

                device.Run("pick UserSelectionView_UsersListView 0");
                screen = device.Screen();
                Assert.DoesNotContain("[dialog", screen);
                // Picking a user fills in the email and closes the dialog.
                Assert.Contains("Login_txtUserName  EditText  \"sam@example.com\"", screen);
            }

            // In the other tenant no user list opens from the email box.
            using (var device = DeviceFixture.SignIn("sam@example.com", "shared2", tenant: 1))
            {
                device.Run("tap btnLogout");
                device.Run("tap Login_txtUserName");
                Assert.DoesNotContain("[dialog", device.Screen());
            }
        }
    }
}
