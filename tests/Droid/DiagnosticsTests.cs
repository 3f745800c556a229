/*
 * Drives a signed-in device through the diagnostics screen and checks both what it shows and what
 * reaches the fixture's API store: the device details, the info, log and database uploads,
 * deleting local data, the update dialog, tenant colours and renewing an expired key. Each test
 * signs in through DeviceFixture, sends text commands with device.Run and matches the text dump
 * returned by device.Screen. All tests share one DeviceFixture through the xUnit "Device"
 * collection, so they run one after another. A test that edits the shared store puts it back
 * before it ends, and counts taken before an action let a test pick out only the records that
 * action caused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Mobile.Core.Features.Categories;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Mediator;
using Xunit;
using QuestionMedia = Spotter.Mobile.Core.Features.QuestionMedia.QuestionMedia;

namespace Spotter.Tests.Droid
{
    /// <summary>
    /// Being in the Device collection gives this class the single shared DeviceFixture, and xUnit
    /// never runs it in parallel with other classes in that collection.
    /// </summary>
    [Collection("Device")]
    public class DiagnosticsTests
    {
        /// <summary>
        /// Holds the API and its store, which outlive each test, so anything left in the store here
        /// is seen by later tests.
        /// </summary>
        private readonly DeviceFixture fixture;

        public DiagnosticsTests(DeviceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void DiagnosticsShowsTheDevicesDetailsAndSendsInfoLogsAndDatabase()
        {
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1"))
            {
                device.Run("tap btnDiagnostics");
                var screen = device.Screen();
                // Screen lines are matched verbatim, including the two-space indent and
                // separators, so these four labels must appear one after another in this order.
                Assert.Contains("lblUsername  TextView  \"alice@example.com\"\n  lblTenant  TextView  \"1\"\n  lblOsVersion  TextView  \"Android 9\"\n  lblAppVersion  TextView  \"1.0.0\"\n", screen);
                // The API address and the device key change from run to run, so this part of the
                // expected text is built from the fixture and App.
                Assert.Contains($"lblApiUrl  TextView  \"{fixture.Api.ApiUrl}\"\n  lblDeviceKey  TextView  \"{App.DeviceKey}\"\n", screen);

                // The store still holds diagnostics from earlier tests, so only entries added
                // after this count are checked below.
                var before = fixture.Api.Store.Diagnostics.Count;
                device.Run("tap btnSendInfo");
                device.Run("tap btnSendLogs");
                Assert.Contains("Diagnostic logs have been sent to eForms successfully.", device.Screen());
                // The success alert has to be dismissed before the next button on the screen can
                // be tapped.
                device.Run("tap CancelButton");
                device.Run("tap btnSendDb");
                Assert.Contains("Database has been sent to eForms successfully.", device.Screen());

                // Skip(before) leaves exactly the three uploads from the taps above, in the order
                // the store received them.
                var sent = fixture.Api.Store.Diagnostics.Skip(before).ToList();
                Assert.Equal(new[] { "info", "log", "database" }, sent.Select(x => x.Kind));
                Assert.All(sent, x => Assert.Equal("alice@example.com", x.UserEmail));
                // Index 0 is the info upload, which carries the app version as JSON text.
                Assert.Contains("\"AppVersion\":\"1.0.0\"", sent[0].Text);
                // The log upload contains the tracking line written by the info send just before
                // it, so the info tap has to come first.
                Assert.Contains("[Tracking] Diagnostic Info Sent", sent[1].Text);
                // Every SQLite database file starts with this 16-byte header, so the upload is the
                // database file itself.
                Assert.Equal("SQLite format 3\0", System.Text.Encoding.ASCII.GetString(sent[2].Data, 0, 16));
            }
        }

        [Fact]
        public void DeleteLocalDataAsksFirstThenRemovesTheUsersInspectionsAndTheirMedia()
        {
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1"))
            {
                // The photo and the inspection are created through the services rather than the
                // UI, so deletion has both database rows and a stored file to remove.
                var storage = App.Resolve<IFileStorageService>();
                var photo = storage.Save(new MemoryStream(new byte[] { 1, 2, 3 }), "Media", "gate.jpg");
                var question = new Question { Text = "Photo of the gate" };
                // The media keeps the path returned by Save, which GetFullPath resolves back to
                // the file further down.
                question.Media.Add(new QuestionMedia { FilePath = photo });
                App.Resolve<IAsyncMediator>().Execute(new SaveInspectionCommand(new Inspection
                {
                    LocalId = Guid.NewGuid().ToString(), Name = "Gate 2", PEVault_PEId = 501, Modified = DateTime.UtcNow,
                    Categories = new List<Category> { new Category { Name = "General", Questions = new List<Question> { question } } }
                }));

                device.Run("tap btnDiagnostics");
                device.Run("tap btnDeleteLocalData");
                // Cancelling the confirmation must leave the saved inspection in place.
                device.Run("tap CancelButton");
                Assert.Single(App.Resolve<IAsyncMediator>().Request(new GetInspectionsQuery()));

                device.Run("tap btnDeleteLocalData");
                // ModalButton confirms the deletion this time.
                device.Run("tap ModalButton");
                Assert.Contains("1 local inspection(s) deleted.", device.Screen());
                Assert.Empty(App.Resolve<IAsyncMediator>().Request(new GetInspectionsQuery()));
                // The photo is removed from file storage as well, not only from the database.
                Assert.False(File.Exists(storage.GetFullPath(photo)));

                device.Run("tap CancelButton");
                var screen = device.Screen();
                // Closing the result alert returns to the dashboard, which no longer lists the
                // deleted inspection.
                Assert.StartsWith("[DashboardActivity]", screen);
                Assert.DoesNotContain("Gate 2", screen);
            }
        }

        [Fact]
        public void DeleteLocalDataFromAnOpenInspectionClosesItSoNothingStoresItAgain()
        {
            // A fresh folder lets the second Start below reopen the same device storage, so
            // anything written back after the deletion would show up there.
            var folder = DeviceFixture.NewFolder();
            using (var device = DeviceFixture.Begin(DeviceFixture.SignIn("alice@example.com", "harbour1", folder: folder), 0, "Quay 3 check"))
            {
                // The typed answer leaves unsaved changes on the open inspection, which could be
                // stored again once it is closed.
                device.Run("type txtValue North Quay Ltd");
                device.Run("tap btnDiagnostics");
                device.Run("tap btnDeleteLocalData");
                device.Run("tap ModalButton");
                device.Run("tap CancelButton");
                var screen = device.Screen();
                Assert.StartsWith("[DashboardActivity]", screen);
                Assert.DoesNotContain("Quay 3 check", screen);
                // Deleting has to clear App.CurrentInspection, since that is the inspection left
                // open before the diagnostics screen.
                Assert.Null(App.CurrentInspection);
                device.Run("back");
                // Back from the dashboard leaves no activity, so the closed questionnaire is no
                // longer on the back stack.
                Assert.StartsWith("[no activity]", device.Screen());
            }

            // Restarting on the same folder checks what was actually kept on the device.
            using (var device = DeviceFixture.Start(folder))
            {
                Assert.DoesNotContain("Quay 3 check", device.Screen());
                Assert.Empty(App.Resolve<IAsyncMediator>().Request(new GetInspectionsQuery()));
            }
        }

        /// <summary>
        /// The seeded update is 1.1.0 and the app 1.0.0; the same version shows nothing.
        /// </summary>
        [Fact]
        public void AnUpdateForAnotherVersionIsShownAndAForcedOneCannotBeLeft()
        {
            // Collects the intents the device launches, read after the Update tap.
            var output = new StringWriter();
            // Single assumes the store is seeded with exactly one update; the test edits that same
            // object so the API serves the changes.
            var update = fixture.Api.Store.Updates.Single();
            try
            {
                using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1", later: false))
                {
                    var screen = device.Screen();
                    Assert.Contains("[dialog UpdateFragment]\n  lblVersions  TextView  \"Version 1.1.0 is available; this device runs 1.0.0.\"\n  lblText  TextView  \"Faster sync and clearer question hints.\"\n  btnLater  Button  \"Later\"\n", screen);
                    device.Run("tap btnLater");
                    Assert.DoesNotContain("UpdateFragment", device.Screen());
                }

                // The store is shared with the running API, so changes to it are made under its
                // lock.
                lock (fixture.Api.Store)
                {
                    update.ForceUpdate = true;
                }

                using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1", output: output, later: false))
                {
                    // Back must not dismiss a forced update dialog, so it is still there
                    // afterwards.
                    device.Run("back");
                    var screen = device.Screen();
                    Assert.Contains("[dialog UpdateFragment]", screen);
                    // With ForceUpdate set, Later stays in the layout but is hidden.
                    Assert.Contains("btnLater  Button  \"Later\"  hidden", screen);
                    device.Run("tap btnUpdate");
                    Assert.Contains("* intent: VIEW market://details?id=spotter.mobile.droid\n", output.ToString());
                }

                lock (fixture.Api.Store)
                {
                    // With the update at the app's own version, no dialog appears.
                    update.Version = "1.0.0";
                }

                using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1", later: false))
                {
                    Assert.DoesNotContain("UpdateFragment", device.Screen());
                }
            }
            finally
            {
                // Restores the seeded values even after a failed assertion, so later tests find
                // the update as the summary describes.
                lock (fixture.Api.Store)
                {
                    update.ForceUpdate = false;
                    update.Version = "1.1.0";
                }
            }
        }

        /// <summary>
        /// North Harbour has #1b5e20 and #f9a825 (darker by 0.15 of HSV value beneath); Ridge Line has
        /// none, so the app's own #2f5293 and #e8a434 stay, as they do when no colours are stored.
        /// </summary>
        [Fact]
        public void HeadersAndMainButtonsTakeTheTenantsColoursAndWithoutThemTheAppsOwn()
        {
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1"))
            {
                // Choosing a template enables Inspect, so it shows the tenant colours instead of
                // the disabled grey.
                device.Run("pick lstTemplates 0");
                var screen = device.Screen();
                // Each colour pair is darker/base; for #1B5E20 the largest channel 0x5E (94) falls
                // by 0.15 × 255 ≈ 38 to 56 (0x38), and the other channels scale by the same factor
                // 56/94, giving 27→16 (0x10) and 32→19 (0x13).
                Assert.Contains("layoutHeader  LinearLayout  colour #103813/#1B5E20\n", screen);
                Assert.Contains("btnSync  Button  \"Sync\"  colour #D38E1F/#F9A825\n", screen);
                Assert.Contains("btnInspect  Button  \"Inspect\"  colour #103813/#1B5E20\n", screen);

                // Storing an empty primary colour and opening another screen makes the header fall
                // back to the app's own blue.
                App.Resolve<IKeyValueStorageService>().Store("PrimaryColorHex", "");
                device.Run("tap btnDiagnostics");
                Assert.Contains("layoutHeader  LinearLayout  colour #233D6D/#2F5293\n", device.Screen());
            }

            // Signs into the other tenant, which stores no colours, so every colour below is the
            // app's own.
            using (var device = DeviceFixture.SignIn("sam@example.com", "shared2", tenant: 1))
            {
                var screen = device.Screen();
                Assert.Contains("layoutHeader  LinearLayout  colour #233D6D/#2F5293\n", screen);
                Assert.Contains("btnSync  Button  \"Sync\"  colour #C2892B/#E8A434\n", screen);
                // No template is picked on this sign-in, so Inspect is disabled and drawn grey
                // rather than in any primary colour.
                Assert.Contains("btnInspect  Button  \"Inspect\"  disabled  colour #9E9E9E\n", screen);
            }
        }

        /// <summary>
        /// The stand-in's key has run out; before APIKeyTimeOut the app sends it as it is and is
        /// refused, after it signs in again first.
        /// </summary>
        [Fact]
        public void ARequestPastAPIKeyTimeOutSignsInAgainWithoutTheSignInScreen()
        {
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1"))
            {
                device.Run("tap btnDiagnostics");
                var storage = App.Resolve<IKeyValueStorageService>();
                // The device's current key, used to find its session on the server.
                var key = storage.GetByKey("ApiKey");
                lock (fixture.Api.Store)
                {
                    // Only the server session is expired; the device's own APIKeyTimeOut still
                    // lies in the future.
                    fixture.Api.Store.Sessions.Single(x => x.Key == key).Expires = DateTime.UtcNow;
                }

                var before = fixture.Api.Store.Diagnostics.Count;
                device.Run("tap btnSendInfo");
                // While the local timeout has not passed, the expired key is sent as it is, the
                // request is refused and nothing is stored.
                Assert.Contains("You do not have access to perform this request.", device.Screen());
                Assert.Equal(before, fixture.Api.Store.Diagnostics.Count);
                device.Run("tap CancelButton");

                // Moving the local timeout a minute into the past makes the next request sign in
                // again before it is sent; it is written with DateTime.Now because it is read back
                // and compared the same way.
                storage.Store("APIKeyTimeOut", DateTime.Now.AddMinutes(-1).ToString());
                device.Run("tap btnSendInfo");
                // The screen stays on diagnostics, so the renewal happened without showing the
                // sign-in screen.
                Assert.StartsWith("[DiagnosticsActivity]", device.Screen());
                Assert.Equal(before + 1, fixture.Api.Store.Diagnostics.Count);
                // The renewal stores a new key and a timeout in the future, for the same user.
                Assert.NotEqual(key, storage.GetByKey("ApiKey"));
                Assert.True(DateTime.Parse(storage.GetByKey("APIKeyTimeOut")) > DateTime.Now);
                Assert.Equal("1", storage.GetByKey("UserId"));
            }
        }
    }
}
