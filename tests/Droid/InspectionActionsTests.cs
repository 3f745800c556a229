/*
 * Covers the actions on a dashboard inspection, namely copy, delete, routing and history, and what
 * a device keeps when it downloads an inspection, mostly through the UI via DeviceFixture and,
 * where no screen is needed, through mediator commands and inspection extensions directly. Begin
 * starts an inspection and fills its text answers; Actions selects a dashboard row by its name and
 * opens its action menu. Tests that put inspections or media into the shared API store remove them
 * again in finally blocks, because the store lives for the whole Device collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Spotter.Common.InspectionTree;
using Spotter.Common.QuestionMedia;
using Spotter.Common.Questions;
using Spotter.Common.Routing;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.Categories;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Mediator;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Xunit;
using InspectionState = Spotter.Common.Inspections.InspectionState;

namespace Spotter.Tests.Droid
{
    /// <summary>
    /// Shares the single DeviceFixture with the other Device collection classes and never runs in
    /// parallel with them.
    /// </summary>
    [Collection("Device")]
    public class InspectionActionsTests
    {
        private readonly DeviceFixture fixture;

        public InspectionActionsTests(DeviceFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Begins an inspection from the template at that position under the name and answers its
        /// text questions in order.
        /// </summary>
        private static void Begin(Launcher.Device device, int template, string name, params string[] answers)
        {
            DeviceFixture.Begin(device, template, name);
            for (var i = 0; i < answers.Length; i++)
            {
                // The first text field has no suffix and later ones take #2, #3 and so on, e.g.
                // answers "C21", "Yes" give "type txtValue C21" and then "type txtValue#2 Yes".
                device.Run($"type txtValue{(i == 0 ? "" : "#" + (i + 1))} {answers[i]}");
            }
        }

        /// <summary>
        /// Picks the dashboard row of that name and opens its actions.
        /// </summary>
        private static string Actions(Launcher.Device device, string name, string close)
        {
            // Dashboard rows appear as lines like "    3: Crane 22 | ..."; the regex captures the
            // index before the name, and that index is what pick needs.
            device.Run("pick lstInspections " + Regex.Match(device.Screen(), $@"    (\d+): {name} \|").Groups[1].Value);
            // The close command leaves the inspection the pick opened and returns to the
            // dashboard, where btnActions acts on the selected row; the returned screen shows the
            // action menu.
            device.Run(close);
            device.Run("tap btnActions");
            return device.Screen();
        }

        [Fact]
        public void ACopyOfACompletedInspectionOpensWithItsAnswersWhichCountOnlyOnceAccepted()
        {
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1"))
            {
                Begin(device, 4, "Berth 5 handover", "Berth 5");
                device.Run("tap btnSubmit");
                // Copy is offered only once the inspection is submitted, which is why btnSubmit
                // comes before opening the actions.
                Assert.Contains("btnCopy  Button  \"Copy\"\n", Actions(device, "Berth 5 handover", "tap btnCancel"));

                device.Run("tap btnCopy");
                // The name of the copy starts as the source's name and is overwritten before
                // beginning.
                Assert.Contains("txtName  EditText  \"Berth 5 handover\"", device.Screen());
                device.Run("type txtName Berth 5 handover again");
                device.Run("tap btnBegin");
                var screen = device.Screen();
                Assert.StartsWith("[QuestionnaireActivity]", screen);
                Assert.Contains("lblTitle  TextView  \"Berth 5 handover again\"", screen);
                Assert.Contains("txtValue  EditText  \"Berth 5\"", screen);
                // The copied answer is shown but counts as unanswered: copied answers count only
                // after they are accepted.
                Assert.Contains("lblProgress  TextView  \"0 of 1 answered\"", screen);

                device.Run("tap btnSubmit");
                // Submitting with the unaccepted answer is refused and the question is named in
                // the alert.
                Assert.Contains("0 of 1 questions are answered. Please complete: Handover.", device.Screen());
                device.Run("tap CancelButton");
                // Entering the same value again accepts it, and the form shows as completed.
                device.Run("type txtValue Berth 5");
                Assert.Contains("layoutCompleted  LinearLayout\n", device.Screen());
                device.Run("tap btnSubmit");
                // The copy appears as a row somewhere under the Submitted heading, whatever rows
                // lie between.
                Assert.Matches(@"Submitted \(\d+\)\n(    .*\n)*    \d+: Berth 5 handover again \|", device.Screen());
                device.Run("tap btnSync");
                DeviceFixture.WaitForSync(device);
                Assert.Contains(fixture.Api.Store.Tenants[0].Inspections, x => x.Name == "Berth 5 handover again");
            }
        }

        [Fact]
        public void ALocalInspectionIsDeletedFromTheDeviceAndASyncedOneFromTheServerToo()
        {
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1"))
            {
                // Auto sync is switched on here so that submitting uploads the inspection without
                // a Sync tap.
                device.Run("tap btnSettings");
                device.Run("tap btnAutoSync");
                device.Run("tap btnSave");
                Begin(device, 5, "Crane 21", "C21", "Yes");
                device.Run("tap btnSubmit");
                DeviceFixture.WaitForSync(device);
                // The second inspection is only started, never submitted, so it stays local.
                Begin(device, 5, "Crane 22", "C22");
                device.Run("tap btnDashboard");
                Assert.Contains(fixture.Api.Store.Tenants[0].Inspections, x => x.Name == "Crane 21");

                Actions(device, "Crane 22", "tap btnDashboard");
                device.Run("tap btnDelete");
                // The unsynced inspection gets the warning that its changes will be lost.
                Assert.Contains("\"Are you sure you want to delete the local data for this form? It has not been synced and all changes will be lost.\"", device.Screen());
                device.Run("tap ModalButton");
                Assert.DoesNotContain(": Crane 22 |", device.Screen());

                Actions(device, "Crane 21", "tap btnCancel");
                device.Run("tap btnDelete");
                // The synced inspection gets the shorter text, and deleting it removes it from the
                // server as well.
                Assert.Contains("\"Are you sure you want to delete the local data for this form?\"", device.Screen());
                device.Run("tap ModalButton");
                Assert.DoesNotContain(": Crane 21 |", device.Screen());
                Assert.DoesNotContain(fixture.Api.Store.Tenants[0].Inspections, x => x.Name == "Crane 21");
                // After both deletions no inspection is left in local storage.
                Assert.Empty(App.Resolve<IAsyncMediator>().Request(new GetInspectionsQuery()));
            }
        }

        [Fact]
        public void AnInspectionRoutedToAColleagueIsDownloadedOnHisDeviceWithItsHistoryAndAnswered()
        {
            try
            {
                using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1"))
                {
                    Begin(device, 5, "Crane 30", "C30");
                    device.Run("tap btnRoute");
                    // The route list offers the single colleague in the tenant.
                    Assert.Contains("lstUsers  ListView  1 rows\n    0: Sam Shared\n", device.Screen());
                    device.Run("pick lstUsers 0");
                    device.Run("type txtNote Please test the brakes");
                    device.Run("tap btnSend");
                    DeviceFixture.WaitForSync(device);
                    // Once routing has synced, the inspection leaves the sender's dashboard and
                    // local storage.
                    Assert.DoesNotContain(": Crane 30 |", device.Screen());
                    Assert.Empty(App.Resolve<IAsyncMediator>().Request(new GetInspectionsQuery()));
                }

                using (var device = DeviceFixture.SignIn("sam@example.com", "shared2"))
                {
                    // Row 0 is the "Routed to Me" heading, so the routed inspection is row 1.
                    Assert.Contains("0: Routed to Me (1)\n    1: Crane 30 | ", device.Screen());
                    device.Run("pick lstInspections 1");
                    // Opening the routed inspection downloads it, so the test waits for sync
                    // before reading the form.
                    DeviceFixture.WaitForSync(device);
                    var screen = device.Screen();
                    Assert.StartsWith("[QuestionnaireActivity]", screen);
                    Assert.Contains("txtValue  EditText  \"C30\"", screen);
                    // The read-only notice is hidden, so the recipient can answer.
                    Assert.Contains("lblReadOnly  TextView  \"This inspection is read-only.\"  hidden", screen);

                    device.Run("type txtValue#2 Brakes hold");
                    device.Run("tap btnSubmit");
                    Assert.Contains("0: Submitted (1)\n    1: Crane 30 | ", device.Screen());

                    Actions(device, "Crane 30", "tap btnCancel");
                    device.Run("tap btnHistory");
                    // The history lists the route with both users and the note typed by the
                    // sender.
                    Assert.Matches(@"lstRoutes  ListView  1 rows\n    0: Alice Admin to Sam Shared, .*: Please test the brakes\n", device.Screen());
                    // The recipient's answer to the second question is saved locally.
                    Assert.Equal("Brakes hold", App.Resolve<IAsyncMediator>().Request(new GetInspectionsQuery()).Single().Categories[0].Questions[1].Answer);
                }
            }
            finally
            {
                // Removes the routed inspection from the shared store even if an assertion failed.
                fixture.Api.Store.Tenants[0].Inspections.RemoveAll(x => x.Name == "Crane 30");
            }
        }

        [Fact]
        public void CopyingIsRefusedWhereNotAllowedAndWithAcceptanceEveryCopiedQuestionWaitsForIt()
        {
            using (var device = DeviceFixture.SignIn("alice@example.com", "harbour1"))
            {
                var mediator = App.Resolve<IAsyncMediator>();
                var source = new Inspection { Name = "Berth 6", LocalId = Guid.NewGuid().ToString(), IsSubmitted = true, State = InspectionState.Completed };
                source.Info.Add(new Question { Text = "Client", Answer = "North Quay Ltd" });
                var question = new Question { Text = "Berth", Answer = "Berth 6" };
                question.DependentQuestions.Add(new Question { Text = "Fenders", Answer = "Worn" });
                source.Categories.Add(new Category { Name = "Handover", Questions = { question } });

                // A source without AllowCompletedCopies is refused with a validation error instead
                // of a copy.
                var refused = mediator.Execute(new CopyCompletedInspectionCommand(source, "Berth 6 again"));
                Assert.Equal("This inspection does not allow copying", refused.Errors.Single().ErrorMessage);

                // Both flags are set at once: copying allowed, and copied answers needing
                // acceptance.
                source.AllowCompletedCopies = source.RequireCopiedAcceptance = true;
                var copy = mediator.Execute(new CopyCompletedInspectionCommand(source, "Berth 6 again")).Result;
                // Gathers the info questions, the category questions and the nested dependent
                // questions, so all three levels are checked.
                var copied = copy.Info.Concat(copy.Categories[0].Questions).Concat(copy.Categories[0].Questions[0].DependentQuestions).ToList();
                Assert.Equal(new[] { "North Quay Ltd", "Berth 6", "Worn" }, copied.Select(x => x.Answer));
                Assert.All(copied, x => Assert.True(x.NeedsAcceptance));
                // Every copied question keeps its answer but needs acceptance and so does not
                // count as complete.
                Assert.All(copied, x => Assert.False(x.IsComplete()));
                // The source question is untouched, so the copy has its own question objects.
                Assert.False(question.NeedsAcceptance);
                Assert.False(copy.IsSubmitted);
                // The copy is unsubmitted and gets its own LocalId.
                Assert.NotEqual(source.LocalId, copy.LocalId);
            }
        }

        [Fact]
        public void TheDeleteTextWarnsOfLostChangesUnlessTheServerHoldsTheInspection()
        {
            const string Local = "Are you sure you want to delete the local data for this form? It has not been synced and all changes will be lost.";
            const string Synced = "Are you sure you want to delete the local data for this form?";
            Assert.Equal(Local, new Inspection { State = InspectionState.New }.GetDeleteMessage());
            // IsSubmitted alone is not enough: an Uploading inspection still has not reached the
            // server, so it gets the lost-changes warning.
            Assert.Equal(Local, new Inspection { State = InspectionState.Uploading, IsSubmitted = true }.GetDeleteMessage());
            // Only the Completed and Submitted states count as held by the server and get the
            // short text.
            Assert.Equal(Synced, new Inspection { State = InspectionState.Completed, IsSubmitted = true }.GetDeleteMessage());
            Assert.Equal(Synced, new Inspection { State = InspectionState.Submitted, IsSubmitted = true }.GetDeleteMessage());
        }

        [Fact]
        public void ADownloadKeepsEachMediaFileOnTheDeviceInPlaceOfItsServerAddress()
        {
            var store = fixture.Api.Store;
            var photo = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };
            try
            {
                lock (store)
                {
                    // The inspection is built as server DTOs and submitted for user 2 in tenant 1,
                    // as if sent by another device.
                    var tree = new InspectionTreeDto { Name = "Quay photos", PEVault_PEId = 501, AllowRouting = true };
                    tree.Categories.Add(new CategoryTreeDto { Name = "Evidence", Questions = new List<QuestionTreeDto>
                    {
                        new QuestionTreeDto { Text = "Site photos", Type = QuestionType.Media, Media = new List<QuestionMediaDto> { new QuestionMediaDto { MediaType = MediaType.Photo, AccessToken = "quayphoto" } } }
                    } });
                    var stored = store.Submit(new SpotterApi.Session { UserId = 2, TenantId = 1 }, tree);
                    // Marking it routed, with one route, makes it appear for the recipient.
                    stored.State = InspectionState.Routed;
                    stored.HasRoutes = true;
                    stored.Routes.Add(new InspectionRouteDto { FromUser = "Alice Admin", ToUser = "Sam Shared", Date = DateTime.UtcNow, Note = "Photos attached" });
                    // The media's AccessToken is the key under which the API serves the file
                    // bytes.
                    store.MediaFiles["quayphoto"] = new SpotterApi.Upload { FileName = "quay.jpg", ContentType = "image/jpeg", Bytes = photo };
                }

                using (var device = DeviceFixture.SignIn("sam@example.com", "shared2"))
                {
                    // Row 1 is the first inspection under the routed heading; opening it triggers
                    // the download.
                    device.Run("pick lstInspections 1");
                    DeviceFixture.WaitForSync(device);

                    var media = App.CurrentInspection.AllMedia().Single();
                    Assert.True(media.IsSynced);
                    // After download the media path is a local file, not a server address, and the
                    // file holds exactly the served bytes.
                    Assert.DoesNotContain("http", media.FilePath);
                    Assert.Equal(photo, File.ReadAllBytes(App.Resolve<IFileStorageService>().GetFullPath(media.FilePath)));
                    var local = App.Resolve<IAsyncMediator>().Request(new GetInspectionsQuery()).Single();
                    // The saved inspection keeps the same local path as the open one.
                    Assert.Equal(media.FilePath, local.AllMedia().Single().FilePath);
                    // Opening the downloaded inspection leaves it saved as InProgress.
                    Assert.Equal(InspectionState.InProgress, local.State);
                }
            }
            finally
            {
                lock (store)
                {
                    // Removes the seeded inspection and media even if an assertion failed, so
                    // later tests see the original store.
                    store.Tenants[0].Inspections.RemoveAll(x => x.Name == "Quay photos");
                    store.MediaFiles.Remove("quayphoto");
                }
            }
        }
    }
}
