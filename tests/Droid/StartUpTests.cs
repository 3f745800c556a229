/*
 * Checks what happens at start-up and across restarts: the login screen on a first start, how a
 * network change is handled when the host is slow to answer, and that the device key, saved
 * inspections and migration records persist. The network test puts a slow ping script first on the
 * process PATH and restores PATH afterwards. The restart test starts the app twice on one folder
 * and compares what the second start reads back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Android.StandIn;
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

                // Typed text appears in the field, so the login form accepts input.
                device.Run("type Login_txtUserName sam@example.com");
                Assert.Contains("Login_txtUserName  EditText  \"sam@example.com\"", device.Screen());
            }
        }

        [Fact]
        public void ANetworkChangeChecksASlowHostWithoutHoldingTheScreenAndThenGoesOffline()
        {
            // A host that takes two seconds to answer a ping.
            var bin = DeviceFixture.NewFolder();
            Directory.CreateDirectory(bin);
            // A script named ping that only sleeps two seconds. Placed first on PATH, it is found
            // before any system ping.
            File.WriteAllText(Path.Combine(bin, "ping"), "#!/bin/sh\nsleep 2\n");
            // The script must be executable for the app to run it.
            File.SetUnixFileMode(Path.Combine(bin, "ping"), UnixFileMode.UserRead | UnixFileMode.UserExecute);
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                using (var device = DeviceFixture.Start(DeviceFixture.NewFolder()))
                {
                    // Going offline sets off a reachability check that uses the slow ping.
                    AndroidHost.Online = false;
                    // Gives the change handler time to start before the screen is timed.
                    Thread.Sleep(200);
                    var watch = Stopwatch.StartNew();
                    AndroidHost.Run(() => true);
                    // A trivial action on the screen finishing within a second shows that the
                    // two-second ping is not holding the screen.
                    Assert.True(watch.Elapsed < TimeSpan.FromSeconds(1), "the screen waited " + watch.Elapsed);

                    // Waiting lets the check finish and set the offline state.
                    device.Run("wait 10");
                    Assert.False(App.IsOnline);
                }
            }
            finally
            {
                // PATH is process-wide, so it is restored even when an assertion fails.
                Environment.SetEnvironmentVariable("PATH", path);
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
                // Saved in the first session so that the second start has to read it from storage.
                App.Resolve<IAsyncMediator>().Execute(new SaveInspectionCommand(inspection));
            }

            using (DeviceFixture.Start(folder))
            {
                Assert.NotEqual(Guid.Empty, deviceKey);
                Assert.Equal(deviceKey, App.DeviceKey);
                Assert.Equal("Pier 7", App.Resolve<IAsyncMediator>().Request(new GetInspectionsQuery()).Single(x => x.LocalId == inspection.LocalId).Name);

                // RelateInspectionsToUser waits for a signed-in user; the rest ran on the first start.
                var recorded = App.Resolve<IDbContext>().Set<Migration>().Select(x => x.MigrationId).ToList();
                // Five migrations are recorded, and the distinct count matches, so none ran twice.
                Assert.Equal(5, recorded.Count);
                Assert.Equal(recorded.Count, recorded.Distinct().Count());
            }
        }
    }
}
