/*
 * Device-level tests of the dashboard and settings screens, run in the shared "Device" collection.
 * The fixture's Api.Store holds the server-side devices and announcements. The tests cover
 * grouping local and server inspections with search and offline narrowing, and beginning a new
 * inspection from a template. They also cover inspections begun offline, downloading and opening a
 * synced inspection's PDF (read back with PdfPig), settings for admins and others, logout, and the
 * announcement banner. Restart tests reuse one folder with DeviceFixture.Start. The announcement
 * test swaps the store's list and restores it in finally, because other tests rely on the seeded
 * announcement.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.StandIn;
using Spotter.Common.Announcements;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Inspections.Syncing;
using Spotter.Mobile.Core.Mediator;
using UglyToad.PdfPig;
using Xunit;

namespace Spotter.Tests.Droid
{
    [Collection("Device")]
    public class DashboardTests
    {
        /// <summary>
        /// The exact line the dashboard dump shows for the seeded announcement.
        /// </summary>
        private const string Announcement = "lblAnnouncement  TextView  \"Scheduled maintenance on Sunday from 02:00 to 04:00 UTC.\"\n";
        private readonly DeviceFixture fixture;

        public DashboardTests(DeviceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LocalAndServerInspectionsAreGroupedWithCountsAndSearchOrGoingOfflineNarrowsThem()
        {
            using (var device = DeviceFixture.SignIn("sam@example.com", "shared2"))
            {
                // Saved straight through the mediator, so the dashboard has one local In Progress
                // row next to the synced server inspection.
                App.Resolve<IAsyncMediator>().Execute(new SaveInspectionCommand(new Inspection { LocalId = Guid.NewGuid().ToString(), Name = "Gate 2", PEVault_PEId = 501, Modified = DateTime.UtcNow }));
                // Searching with an empty box reloads the full list.
                device.Run("tap btnSearch");
                var screen = device.Screen();
                Assert.Contains("0: In Progress (1)\n    1: Gate 2 | ", screen);
                Assert.Contains("2: Synced (1)\n    3: Site Safety Check - Pier 4 | ", screen);

                device.Run("type txtSearch pier");
                device.Run("tap btnSearch");
                // Only the synced "Pier 4" row matches "pier", which leaves a header and one item,
                // 2 rows.
                Assert.Contains("2 rows\n    0: Synced (1)\n", device.Screen());

                device.Run("type txtSearch ");
                device.Run("offline");
                device.Run("tap btnSearch");
                // With the search cleared and the device offline, only the local inspection is
                // listed.
                Assert.Contains("2 rows\n    0: In Progress (1)\n", device.Screen());
            }
        }

        [Fact]
        public void InspectAsksForANameRefusesAnEmptyOneAndBeginStoresTheTemplateAsANewInspectionWithItsDefaults()
        {
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1"))
            {
                // Inspect stays disabled until a template is picked, and the name box starts with
                // the template's name.
                Assert.Contains("btnInspect  Button  \"Inspect\"  disabled", device.Screen());
                device.Run("pick lstTemplates 0");
                device.Run("tap btnInspect");
                Assert.Contains("txtName  EditText  \"Site Safety Check\"", device.Screen());

                device.Run("type txtName ");
                device.Run("tap btnBegin");
                Assert.Contains("Name cannot be empty! Please specify a name and try again.", device.Screen());
                device.Run("tap CancelButton");
                device.Run("type txtName Pier 9");
                device.Run("tap btnBegin");
                Assert.StartsWith("[QuestionnaireActivity]", device.Screen());
                device.Run("tap btnDashboard");
                Assert.Contains("0: In Progress (1)\n    1: Pier 9 | ", device.Screen());

                // The new inspection keeps the template id 11. Its own id and every category id
                // stay 0 because it has not been synced. Default answers such as "Sunny" are
                // copied in, and questions without a default stay null.
                var stored = App.Resolve<IAsyncMediator>().Request(new GetInspectionsQuery()).Single();
                Assert.Equal(11, stored.TemplateId);
                Assert.Equal(0, stored.Id);
                Assert.All(stored.Categories, x => Assert.Equal(0, x.Id));
                Assert.Equal("Sunny", stored.Categories[1].Questions[0].Answer);
                Assert.Null(stored.Categories[1].Questions[1].Answer);
            }
        }

        [Fact]
        public void InspectionsBegunOfflineStayListedWhenTheDashboardComesBackAndReopenWithTheirAnswers()
        {
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1"))
            {
                device.Run("offline");
                DeviceFixture.Begin(device, 1, "Offline dock check");
                device.Run("type txtValue 12");
                device.Run("tap btnDashboard");
                // CancelButton dismisses the dialog shown when leaving the questionnaire while
                // offline.
                device.Run("tap CancelButton");
                Assert.Contains("0: In Progress (1)\n    1: Offline dock check | ", device.Screen());

                device.Run("pick lstInspections 1");
                Assert.Contains("txtValue  EditText  \"12\"", device.Screen());
                device.Run("online");
                device.Run("tap btnDashboard");
                // Coming back online and reloading the dashboard still lists the inspection begun
                // offline.
                Assert.Contains("0: In Progress (1)\n    1: Offline dock check | ", device.Screen());
            }
        }

        [Fact]
        public void ASyncedInspectionsPdfIsDownloadedThenOpenedAndInspectionOpensItReadOnly()
        {
            // The writer captures the host output, where launched intents appear as "* intent:
            // VIEW ..." lines.
            var output = new StringWriter();
            using (var device = DeviceFixture.SignIn("sam@example.com", "shared2", output: output))
            {
                device.Run("pick lstInspections 1");
                // The first tap starts the download, and WaitForSync waits until it has finished.
                device.Run("tap btnPdf");
                DeviceFixture.WaitForSync(device);

                // The file name is built from the inspection id 21 and its name.
                var pdf = Path.Combine(AndroidHost.DataFolder, "sdcard", "Documents", "PDFs", "21 - Site Safety Check - Pier 4.pdf");
                using (var document = PdfDocument.Open(File.ReadAllBytes(pdf)))
                {
                    // Words are joined with single spaces, so the expected strings below are
                    // compared as space-separated words.
                    var text = string.Join(" ", document.GetPages().SelectMany(x => x.GetWords()).Select(x => x.Text));
                    Assert.Contains("Site Safety Check - Pier 4 North Harbour Surveys, Synced", text);
                    Assert.Contains("Hazards Weather: Rain Hazards seen: Trip hazard, Exposed wiring", text);
                }

                // Now that the file exists, the second tap opens it with a VIEW intent carrying
                // its file URI.
                device.Run("tap btnPdf");
                Assert.Contains("* intent: VIEW " + new Uri(pdf).AbsoluteUri + "\n", output.ToString());
                device.Run("tap btnInspection");
                DeviceFixture.WaitForSync(device);

                var screen = device.Screen();
                Assert.StartsWith("[QuestionnaireActivity]", screen);
                Assert.Contains("lblReadOnly  TextView  \"This inspection is read-only.\"\n", screen);
                Assert.Contains("txtValue  EditText  \"Pier 4\"  disabled", screen);
                // The read-only questionnaire disables its fields, and the app's current
                // inspection is the synced one, id 21.
                Assert.Equal(21, App.CurrentInspection.Id);
            }
        }

        [Fact]
        public void AnAdminsSettingsStoreAutoSyncAndTheDeviceNameOpenTheResetAddressAndUnlinkLogsOut()
        {
            var output = new StringWriter();
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1", output: output))
            {
                device.Run("tap btnSettings");
                device.Run("tap btnAutoSync");
                device.Run("type txtFriendlyName Pier tablet");
                device.Run("tap btnSave");
                // Auto-sync reads as enabled after a single tap and a save.
                Assert.True(App.Resolve<IInspectionSyncManager>().IsAutoSyncEnabled);
                var key = App.DeviceKey;
                // The friendly name is saved to the server's device record that matches this
                // device's key.
                Assert.Equal("Pier tablet", fixture.Api.Store.Devices.Single(x => x.DeviceKey == key).FriendlyName);

                device.Run("tap btnSettings");
                Assert.Contains("txtFriendlyName  EditText  \"Pier tablet\"", device.Screen());
                device.Run("tap btnResetPassword");
                // The reset link is "account/manage" under the API address.
                Assert.Contains("* intent: VIEW " + fixture.Api.Url + "account/manage", output.ToString());

                device.Run("tap btnUnlink");
                Assert.Contains("Are you sure you want to un-link this device? Doing so will log you out.", device.Screen());
                // Confirming the unlink logs the user out and removes this device from the
                // server's store.
                device.Run("tap ModalButton");
                Assert.StartsWith("[LoginActivity]", device.Screen());
                Assert.DoesNotContain(fixture.Api.Store.Devices, x => x.DeviceKey == key);
            }
        }

        [Fact]
        public void ANonAdminGetsNoDeviceNameAndSavingSendsNone()
        {
            using (var device = DeviceFixture.SignIn("sam@example.com", "shared2"))
            {
                device.Run("tap btnSettings");
                // For a non-admin the admin section is hidden, so no friendly name can be entered.
                Assert.Contains("layoutAdmin  LinearLayout  hidden", device.Screen());
                device.Run("tap btnAutoSync");
                device.Run("tap btnSave");
                Assert.True(App.Resolve<IInspectionSyncManager>().IsAutoSyncEnabled);
                // Saving still updates the device record but leaves its FriendlyName null.
                Assert.Null(fixture.Api.Store.Devices.Single(x => x.DeviceKey == App.DeviceKey).FriendlyName);
            }
        }

        [Fact]
        public void LogoutReturnsToTheLoginScreenWhichARestartOpens()
        {
            var folder = DeviceFixture.NewFolder();
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1", folder: folder))
            {
                device.Run("tap btnLogout");
                Assert.StartsWith("[LoginActivity]", device.Screen());
                device.Run("back");
                // Going back from the login screen leaves no activity open.
                Assert.StartsWith("[no activity]", device.Screen());
            }

            using (var device = DeviceFixture.Start(folder))
            {
                // A restart on the same folder opens the login screen, so the logout was stored.
                Assert.StartsWith("[LoginActivity]", device.Screen());
            }
        }

        [Fact]
        public void TheCurrentAnnouncementIsShownAndNoneWhenThereIsNone()
        {
            var folder = DeviceFixture.NewFolder();
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1", folder: folder))
            {
                Assert.Contains(Announcement, device.Screen());
            }

            // The store's list is swapped for an empty one here, and the finally block puts it
            // back.
            var seeded = fixture.Api.Store.Announcements;
            fixture.Api.Store.Announcements = new List<AnnouncementDto>();
            try
            {
                using (var device = DeviceFixture.Start(folder))
                {
                    // With no announcement, the label is empty and hidden.
                    Assert.Contains("lblAnnouncement  TextView  \"\"  hidden", device.Screen());
                }
            }
            finally
            {
                fixture.Api.Store.Announcements = seeded;
            }
        }
    }
}
