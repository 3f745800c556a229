using System;
using System.Collections.Generic;
using System.Linq;
using Torvevik.Core.Mobile.Common.Data;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Migrations;
using Spotter.Mobile.Core.Mediator;
using Xunit;

namespace Spotter.Tests.Droid
{
    [Collection("Device")]
    public class StartUpTests
    {
        [Fact]
        public void AFirstStartShowsTheLoginScreenThatTakesTyping()
        {
            using (var device = DeviceFixture.Start(DeviceFixture.NewFolder()))
            {
                var screen = device.Screen();
                Assert.StartsWith("[LoginActivity]", screen);
                Assert.Contains("Login_txtUserName  EditText  hint \"Email\"", screen);
                Assert.Contains("Login_txtPassword  EditText  hint \"Password\"", screen);
                Assert.Contains("Login_chkRemember  CheckBox  \"Remember me\"", screen);
                Assert.Contains("Login_btnLogin  Button  \"Login\"", screen);
                Assert.Contains("Login_btnForgotPassword  Button  \"Forgot my password\"", screen);

                device.Run("type Login_txtUserName sam@example.com");
                Assert.Contains("Login_txtUserName  EditText  \"sam@example.com\"", device.Screen());
            }
        }

        [Fact]
        public void ARestartKeepsTheDeviceKeyAndTheSavedInspectionAndRunsNoMigrationTwice()
        {
            var folder = DeviceFixture.NewFolder();
            Guid deviceKey;
            var inspection = new Inspection { LocalId = Guid.NewGuid().ToString(), Name = "Pier 7", Modified = DateTime.UtcNow };
            using (DeviceFixture.Start(folder))
            {
                deviceKey = App.DeviceKey;
                App.Resolve<IAsyncMediator>().Execute(new SaveInspectionCommand(inspection));
            }

            using (DeviceFixture.Start(folder))
            {
                Assert.NotEqual(Guid.Empty, deviceKey);
                Assert.Equal(deviceKey, App.DeviceKey);
                Assert.Equal("Pier 7", App.Resolve<IAsyncMediator>().Request(new GetInspectionsQuery()).Single(x => x.LocalId == inspection.LocalId).Name);

                // RelateInspectionsToUser waits for a signed-in user; the rest ran on the first start.
                var recorded = App.Resolve<IDbContext>().Set<Migration>().Select(x => x.MigrationId).ToList();
                Assert.Equal(5, recorded.Count);
                Assert.Equal(recorded.Count, recorded.Distinct().Count());
            }
        }
    }
}
