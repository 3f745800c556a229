/*
 * Drives a signed-in device through filling and submitting inspections, then checks the result on
 * screen, in the test API store, in the local inspection query and in the generated PDF. Begin is
 * the shared setup that each sync-related test calls before tapping submit. Every test wraps the
 * device in a using block, so it is disposed even when an assertion fails. The last test skips
 * real syncing and publishes progress messages straight to the messenger.
 */
using System.IO;
using System.Linq;
using Android.StandIn;
using Torvevik.Core.Common.PubSub;
using Spotter.Mobile.Core.Features.Inspections;
using UglyToad.PdfPig;
using Spotter.Common.Inspections;
using Spotter.Mobile.Core.Features.Inspections.Syncing;
using Xunit;

namespace Spotter.Tests.Droid
{
    /// <summary>
    /// Tests in this xUnit collection share one DeviceFixture and do not run in parallel with each
    /// other, which matters because they read shared state such as App.CurrentInspection and the
    /// API store.
    /// </summary>
    [Collection("Device")]
    public class SubmitTests
    {
        /// <summary>
        /// Gives tests access to Api.Store, where they check what actually reached the server.
        /// </summary>
        private readonly DeviceFixture fixture;

        public SubmitTests(DeviceFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Signs in, sets auto-sync as asked, begins an inspection from Site Safety Check and, when
        /// asked, answers every question.
        /// </summary>
        private static Launcher.Device Begin(string name, bool autoSync, bool answer = true)
        {
            var device = DeviceFixture.SignIn("alice@example.com", "harbour1");
            // Auto-sync is tapped once and saved only when asked, so when autoSync is false the
            // setting stays as sign-in left it.
            if (autoSync)
            {
                device.Run("tap btnSettings");
                device.Run("tap btnAutoSync");
                device.Run("tap btnSave");
            }

            DeviceFixture.Begin(device, 0, name);
            if (answer)
            {
                // The "#2" suffix addresses a different control from the plain id, so the two
                // typed values land in separate fields.
                device.Run("type txtValue North Quay Ltd");
                device.Run("type txtValue#2 1 Harbour Road");
                device.Run("tap btnNext");
                // The site-name answer is the inspection name, which the stored-answer and PDF
                // assertions in the sync test rely on.
                device.Run("type txtValue " + name);
                device.Run("tap txtValueTextArea");
                device.Run("type txtText Loose boards near the gate.");
                device.Run("tap btnSave");
                device.Run("tap btnNext");
                device.Run("tap lblOption#2");
                device.Run("tap lblOption");
                device.Run("tap btnDone");
            }

            return device;
        }

        [Fact]
        public void AnIncompleteInspectionIsRefusedNamingTheCategoriesStillOpen()
        {
            // With answer false only one question is answered, so submitting must be refused.
            using (var device = Begin("Pier 9 check", autoSync: false, answer: false))
            {
                device.Run("tap btnSubmit");
                // The refusal lists every category that still has open questions, and the
                // inspection must stay unsubmitted.
                Assert.Contains("1 of 6 questions are answered. Please complete: General Info, General, Hazards.", device.Screen());
                Assert.False(App.CurrentInspection.IsSubmitted);
            }
        }

        [Fact]
        public void WithAutoSyncASubmittedInspectionIsUploadedWithItsAnswersAndEndsSyncedWithItsReport()
        {
            using (var device = Begin("Pier 10 check", autoSync: true))
            {
                device.Run("tap btnSubmit");
                DeviceFixture.WaitForSync(device);
                var screen = device.Screen();
                Assert.StartsWith("[DashboardActivity]", screen);
                // The pattern expects a "Synced (n)" header, any number of indented rows, then an
                // indented row for this inspection; \d allows only single-digit counts.
                Assert.Matches(@"Synced \(\d\)\n(    .*\n)*    \d: Pier 10 check", screen);

                // Single throws on zero or duplicate matches, so each test uses its own inspection
                // name (Pier 9, 10, 11) against the shared store.
                var stored = fixture.Api.Store.Tenants[0].Inspections.Single(x => x.Name == "Pier 10 check");
                Assert.Equal("Pier 10 check", stored.Categories[0].Questions[0].Answer);
                Assert.Equal("Trip hazard", stored.Categories[1].Questions[1].Answer);
                Assert.Equal(InspectionState.Synced, stored.State);
                // Single also requires exactly one inspection in the local store at this point.
                var local = App.Resolve<Spotter.Mobile.Core.Mediator.IAsyncMediator>().Request(new Spotter.Mobile.Core.Features.Inspections.GetInspectionsQuery()).Single();
                Assert.Equal(InspectionState.Synced, local.State);
                // Only the last '/' segment of ReportPath is kept and looked up under the host
                // data folder.
                var pdf = Path.Combine(AndroidHost.DataFolder, "sdcard", "Documents", "PDFs", local.ReportPath.Split('/').Last());
                using (var document = PdfDocument.Open(File.ReadAllBytes(pdf)))
                {
                    // Words are joined with single spaces, so the check does not depend on how the
                    // PDF breaks its lines.
                    var text = string.Join(" ", document.GetPages().SelectMany(x => x.GetWords()).Select(x => x.Text));
                    Assert.Contains("General Site name: Pier 10 check Notes: Loose boards near the gate.", text);
                }
            }
        }

        [Fact]
        public void WithoutAutoSyncASubmittedInspectionWaitsForSyncWhichOfflineOnlyWarns()
        {
            using (var device = Begin("Pier 11 check", autoSync: false))
            {
                device.Run("tap btnSubmit");
                // Without auto-sync the inspection stays in the Submitted group after submitting.
                Assert.Contains("0: Submitted (1)\n    1: Pier 11 check | ", device.Screen());

                device.Run("offline");
                device.Run("tap btnSync");
                Assert.Contains("You are currently offline, and your inspections cannot be synced right now.", device.Screen());
                device.Run("tap CancelButton");
                // The offline attempt is dismissed with Cancel, and the server must not have
                // received the inspection.
                Assert.DoesNotContain(fixture.Api.Store.Tenants[0].Inspections, x => x.Name == "Pier 11 check");

                device.Run("online");
                device.Run("tap btnSync");
                DeviceFixture.WaitForSync(device);
                Assert.Matches(@"Synced \(\d\)\n(    .*\n)*    \d: Pier 11 check", device.Screen());
                Assert.Contains(fixture.Api.Store.Tenants[0].Inspections, x => x.Name == "Pier 11 check");
            }
        }

        [Fact]
        public void TheDashboardShowsWhatSyncsAndHowFarUntilTheQueueRunsDry()
        {
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1"))
            {
                var messenger = App.Resolve<IMessenger>();
                var syncing = new InspectionSync { Inspection = new Inspection { Name = "Gate 2" }, SyncingTitle = "PDF for Gate 2" };
                messenger.Publish(new SyncProgressMessage(syncing, new SyncProgress { UploadsComplete = 1, UploadTotal = 2, DownloadTotal = 1 }));
                // The short wait gives the UI time to handle the message before the screen is
                // read.
                device.Run("wait 50");
                // The expected "1 of 3 done" matches the published values: 1 upload complete out
                // of 2 uploads plus 1 download.
                Assert.Contains("layoutSync  LinearLayout\n  lblSync  TextView  \"Syncing PDF for Gate 2\"\n  lblSyncDetail  TextView  \"1 of 3 done\"\n", device.Screen());

                // A message with no sync item and empty progress is expected to hide the sync
                // panel.
                messenger.Publish(new SyncProgressMessage(null, new SyncProgress()));
                device.Run("wait 50");
                Assert.Contains("layoutSync  LinearLayout  hidden", device.Screen());
            }
        }
    }
}
