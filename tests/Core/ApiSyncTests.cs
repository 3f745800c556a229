/*
 * Runs the mobile core's sync, delete and diagnostics handlers end to end against a
 * SpotterApiServer started for each test. Each test signs in through AuthenticateUserCommand so
 * that requests carry a key. It then builds queued inspections whose photo is a real file and
 * hands them to IInspectionSyncManager, waiting for its completion message. Finally it checks both
 * the local result and what the server lists or has kept. Dispose stops the server, disposes the
 * container and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SimpleInjector;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Common.Logger;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid.ApiClient;
using Torvevik.Core.Mobile.Droid.PlatformServices;
using Spotter.Common.Authentication;
using Spotter.Common.Diagnostics;
using Spotter.Common.Inspections;
using Spotter.Common.Questions;
using Spotter.Common.Users;
using Spotter.Mobile.Core.Configuration;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.Categories;
using Spotter.Mobile.Core.Features.Dashboard;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Inspections.Syncing;
using Spotter.Mobile.Core.Features.QuestionMedia;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Mediator;
using Spotter.Mobile.Core.PlatformServices;
using UglyToad.PdfPig;
using Xunit;
using SaveInspectionCommand = Spotter.Mobile.Core.Features.Inspections.SaveInspectionCommand;
using SpotterApiServer = SpotterApi.SpotterApiServer;

namespace Spotter.Tests.Core
{
    /// <summary>
    /// The core's sync, delete and diagnostics handlers against the API stand-in. The core is
    /// joined by CoreFixture.Join, but with the app's keyed API service pointed at a fresh
    /// SpotterApiServer and with its data and files in a folder of its own.
    /// </summary>
    [Collection("Core")]
    public class ApiSyncTests : IDisposable
    {
        /// <summary>
        /// The bytes of the test photo. The routed test compares the downloaded file to them byte
        /// for byte.
        /// </summary>
        private static readonly byte[] Photo = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 4 };

        /// <summary>
        /// A new folder per test instance, so files never carry over between tests. Dispose deletes
        /// it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "spotter-sync-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh server with its
        /// starting data.
        /// </summary>
        private readonly SpotterApiServer api = SpotterApiServer.Start();
        private readonly Container container = new Container();
        private readonly Storage storage = new Storage();
        private readonly Files files;
        private readonly CoreFixture fixture;

        public ApiSyncTests(CoreFixture fixture)
        {
            this.fixture = fixture;
            files = new Files(folder);
            Directory.CreateDirectory(folder);
            CoreFixture.Join(container, api.ApiUrl, folder, storage, fixture.Reachability, fixture.Alerts);
            // The lambda resolves IMediator and ILogger only when IApiService is first requested.
            // SimpleInjector locks a container at its first resolution, so all registering here
            // happens before any GetInstance.
            container.Register<IApiService>(() => new KeyedApiService(api.ApiUrl, fixture.Reachability, fixture.Alerts, container.GetInstance<IMediator>(), container.GetInstance<ILogger>(), storage));
            // One Files instance serves both storage interfaces, so private and public files land
            // in this test's folder.
            container.RegisterInstance<IFileStorageService>(files);
            container.RegisterInstance<IPublicFileStorageService>(files);
            CoreIocConfiguration.Configure(container);
            fixture.Reachability.Online = true;
        }

        private IAsyncMediator Mediator => container.GetInstance<IAsyncMediator>();

        /// <summary>
        /// Signs in to North Harbour Surveys as the app's silent re-login does, which stores the
        /// key and leaves App.UserId (that the other core tests use) alone.
        /// </summary>
        private Task SignIn(string email, string password)
        {
            // The empty callback is enough, since only the stored key matters to later calls.
            return Mediator.ExecuteAsync(new AuthenticateUserCommand { EmailAddress = email, Password = password, TenantId = 1, IsRefresh = true }, x => { });
        }

        /// <summary>
        /// A submitted inspection queued for upload: "Site name" answered with a photo, "Notes" open.
        /// </summary>
        private Inspection Queued(string name)
        {
            // The photo is written under "Media" with a new name. FilePath holds what Save
            // returns, which GetFullPath later resolves.
            var photo = new QuestionMedia { ClientId = Guid.NewGuid(), MediaType = MediaType.Photo, FilePath = files.Save(new MemoryStream(Photo), "Media", Guid.NewGuid() + ".jpg") };
            var general = new Category { Name = "General", SortOrder = 1 };
            // Only "Site name" gets an answer: one of two questions, which is why the server later
            // lists 50 percent complete.
            general.Questions.Add(new Question { Text = "Site name", Type = QuestionType.TextField, SortOrder = 1, Answer = name, Media = { photo } });
            general.Questions.Add(new Question { Text = "Notes", Type = QuestionType.TextField, SortOrder = 2 });
            return new Inspection
            {
                LocalId = Guid.NewGuid().ToString(), InspectionGuid = Guid.NewGuid().ToString(), TemplateId = 11, Name = name,
                State = InspectionState.Queued, IsSubmitted = true, Created = DateTime.UtcNow, Modified = DateTime.UtcNow, Categories = { general }
            };
        }

        /// <summary>
        /// Hands an inspection to the sync manager and waits until its sync completes.
        /// </summary>
        private InspectionSync Sync(Action<IInspectionSyncManager> enqueue)
        {
            var manager = container.GetInstance<IInspectionSyncManager>();
            var done = new TaskCompletionSource<InspectionSync>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Any InspectionSyncCompleteMessage completes the task, so callers run one sync at a
            // time. TrySetResult ignores any later message.
            container.GetInstance<IMessenger>().Subscribe<InspectionSyncCompleteMessage>(new object(), m => done.TrySetResult(m.InspectionSync));
            enqueue(manager);
            // The bounded Wait makes a sync that never completes fail the test instead of hanging
            // it.
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(30)));
            return done.Task.Result;
        }

        private async Task<List<InspectionViewModel>> Listed(string search)
        {
            List<InspectionViewModel> rows = null;
            // An empty PEVault_PEId and an open date range set no vault or date filter, and there
            // are no local inspections to merge.
            await Mediator.RequestAsync(new GetDashboardRemoteInspectionsQuery
            {
                SearchTerm = search, PEVault_PEId = "", DateRange = Tuple.Create<DateTime?, DateTime?>(null, null), LocalViewModels = new List<InspectionViewModel>()
            }, x => rows = x);
            return rows;
        }

        [Fact]
        public async Task AnUploadedInspectionEndsCompletedWithItsReportAndTheServerListsIt()
        {
            await SignIn("alice@example.com", "harbour1");

            var synced = Sync(x => x.EnqueueUpload(Queued("Pier 9"))).Inspection;

            Assert.Equal(InspectionState.Completed, synced.State);
            Assert.All(synced.AllMedia(), x => Assert.True(x.IsSynced));
            // The report is opened with PdfPig and its words are joined by single spaces in page
            // order, so the expected phrases match regardless of line breaks.
            using (var document = PdfDocument.Open(File.ReadAllBytes(files.GetFullPath(synced.ReportPath))))
            {
                var text = string.Join(" ", document.GetPages().SelectMany(x => x.GetWords()).Select(x => x.Text));
                Assert.Contains("Pier 9 North Harbour Surveys, ", text);
                Assert.Contains(", 1 media General Site name: Pier 9 (1 media) Notes:", text);
            }

            var listed = Assert.Single(await Listed("pier 9")).Item;
            // 50m is one of the two questions answered.
            Assert.Equal((synced.Id, InspectionState.Completed, 50m), (listed.Id, listed.State, listed.PercentComplete));
        }

        [Fact]
        public async Task ARoutedInspectionLeavesTheSenderForItsTargetWhoDownloadsItWithItsPhotoAndOpenQuestion()
        {
            await SignIn("alice@example.com", "harbour1");
            var inspection = Queued("Gate 4");
            // Setting RoutingInformation makes the upload also route the inspection to user 2 with
            // the note.
            inspection.RoutingInformation = new RouteOnlyInspectionCommand { ToUserId = 2, Note = "Please add the notes" };
            Sync(x => x.EnqueueUpload(inspection));
            // Once routed, the inspection no longer shows in Alice's list.
            Assert.Empty(await Listed("gate 4"));

            // Signing in as Sam replaces the stored key, so the calls that follow act as Sam.
            await SignIn("sam@example.com", "shared2");
            var routed = Assert.Single(await Listed("gate 4")).Item;
            var downloaded = Sync(x => x.EnqueueDownload(routed)).Inspection;

            // The routed copy comes back in progress and not submitted, so Sam can answer the open
            // question.
            Assert.Equal((InspectionState.InProgress, false), (downloaded.State, downloaded.IsSubmitted));
            var route = Assert.Single(downloaded.Routes);
            Assert.Equal(("Alice Admin", "Sam Shared", "Please add the notes"), (route.FromUser, route.ToUser, route.Note));
            // The unanswered "Notes" question comes back with a null answer.
            Assert.Equal(new[] { "Gate 4", null }, downloaded.Categories.Single().Questions.Select(x => x.Answer));
            var photo = Assert.Single(downloaded.AllMedia());
            Assert.True(photo.IsSynced);
            Assert.Equal(Photo, File.ReadAllBytes(files.GetFullPath(photo.FilePath)));
        }

        [Fact]
        public async Task DeletingASyncedInspectionTakesItOffTheServerList()
        {
            await SignIn("sam@example.com", "shared2");
            // This test uploads nothing, so "pier 4" must already be among the fresh server's data
            // visible to Sam.
            var synced = Assert.Single(await Listed("pier 4")).Item;

            await Mediator.ExecuteAsync(new DeleteSyncedInspectionCommand { Id = synced.Id });

            Assert.Empty(await Listed("pier 4"));
        }

        [Fact]
        public async Task DiagnosticInfoTheLogAndTheDatabaseReachTheServer()
        {
            await SignIn("alice@example.com", "harbour1");
            await Mediator.ExecuteAsync(new SaveInspectionCommand(Queued("Dock 1")));

            await Mediator.ExecuteAsync(new SendDiagnosticInfoCommand { DiagnosticInfo = new DiagnosticInfoDto { Username = "alice@example.com", TenantId = 1, OsVersion = "Android 14", AppVersion = "1.0.0" } });
            await Mediator.ExecuteAsync(new SendDiagnosticLogsCommand());
            await Mediator.ExecuteAsync(new SendDiagnosticDbCommand());

            var received = api.Store.Diagnostics;
            // The three sends arrive in the order they were made.
            Assert.Equal(new[] { "info", "log", "database" }, received.Select(x => x.Kind));
            Assert.Contains("\"OsVersion\":\"Android 14\"", received[0].Text);
            Assert.Equal("alice@example.com", received[2].UserEmail);
            // A SQLite file begins with this 15-character header text, so the upload must be the
            // database file itself.
            Assert.Equal("SQLite format 3", System.Text.Encoding.ASCII.GetString(received[2].Data, 0, 15));
            Assert.Contains("Success: Database has been sent to eForms successfully.", fixture.Alerts.Shown);
        }

        public void Dispose()
        {
            api.Dispose();
            container.Dispose();
            // Deletes recursively, removing the saved media and the report together with the
            // folder.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// File storage rooted in the test folder through the StorageDirectory override.
        /// </summary>
        private class Files : FileStorageService, IPublicFileStorageService
        {
            private readonly string folder;

            public Files(string folder)
            {
                this.folder = folder;
            }

            public override string StorageDirectory => folder;
        }
    }
}
