/*
 * Tests ApiService.Get and the HTTP mediators against the shared CoreFixture's test server. The
 * server's Answers map an endpoint to a status and body, and its Hits and Queries record what
 * arrived. The cases cover which statuses reach the callback and which raise ErrorReceived or show
 * an alert. They also cover offline, unreachable and cancelled requests, the caching options, and
 * the exact query string the vaults query sends.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Mobile.Common.Logger;
using Torvevik.Core.Mobile.Common.Mediator;
using Torvevik.Core.Mobile.Common.Network;
using Spotter.Mobile.Core.Features.PEVaults;
using Xunit;

namespace Spotter.Tests.Core
{
    /// <summary>
    /// Shares CoreFixture with the other Core classes. xUnit runs a collection's tests one at a
    /// time, so the reset in the constructor holds for the whole test.
    /// </summary>
    [Collection("Core")]
    public class ApiServiceTests
    {
        public class Item
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        public class Rename : Torvevik.Core.Common.Commands.ICommand
        {
            public string Name { get; set; }
        }

        private readonly CoreFixture fixture;
        private readonly IApiService api;

        public ApiServiceTests(CoreFixture fixture)
        {
            this.fixture = fixture;
            api = fixture.Container.GetInstance<IApiService>();
            fixture.Reachability.Online = true;
            // Empties the shared alert queue so that Contains and DoesNotContain see only this
            // test's alerts.
            while (fixture.Alerts.Shown.TryDequeue(out _))
            {
            }
        }

        /// <summary>
        /// Returns null when the callback never ran. The default option Never sends every call to
        /// the server.
        /// </summary>
        private async Task<Item> Get(string endpoint, CacheRetrievalOption option = CacheRetrievalOption.Never, TimeSpan? duration = null)
        {
            Item result = null;
            await api.Get<Item>(endpoint, x => result = x, option, duration);
            return result;
        }

        [Fact]
        public async Task AnswersBy200And400RunTheCallbackWhileRefusalsAndErrorsAlertInstead()
        {
            // Sets one endpoint per outcome. The test expects 200 and 400 to reach the callback,
            // 400 with a partial body. A 401 shows the access alert, and only the 500 raises
            // ErrorReceived.
            fixture.Server.Answers["item/ok"] = (200, "{\"Name\":\"Pump\",\"Count\":2}");
            fixture.Server.Answers["item/bad"] = (400, "{\"Name\":\"Partial\"}");
            fixture.Server.Answers["item/denied"] = (401, "");
            fixture.Server.Answers["item/broken"] = (500, "boom");
            var errors = new List<HttpStatusCode>();
            api.ErrorReceived += (sender, response) => errors.Add(response.StatusCode);

            var ok = await Get("item/ok");
            Assert.Equal(("Pump", 2), (ok.Name, ok.Count));
            Assert.Equal("Partial", (await Get("item/bad")).Name);
            Assert.Null(await Get("item/denied"));
            Assert.Null(await Get("item/broken"));

            Assert.Equal(new[] { HttpStatusCode.InternalServerError }, errors);
            Assert.Contains(fixture.Alerts.Shown, x => x.StartsWith("You do not have access"));
        }

        [Fact]
        public async Task AnUnreachableHostAlertsWithoutCallingBackOrThrowing()
        {
            fixture.Reachability.Online = false;
            Assert.Null(await Get("item/offline"));
            // Offline is detected before sending: the server records no hit at all.
            Assert.False(fixture.Server.Hits.ContainsKey("item/offline"));
            Assert.Contains(fixture.Alerts.Shown, x => x.StartsWith("You are currently offline"));

            fixture.Reachability.Online = true;
            // Nothing listens on a free port, so the connection fails. The call must then return
            // without calling back and without throwing.
            var closed = new ApiService("http://localhost:" + TestServer.FreePort() + "/api/", fixture.Reachability, fixture.Alerts,
                fixture.Container.GetInstance<IMediator>(), fixture.Container.GetInstance<ILogger>());
            var called = false;
            await closed.Get<Item>("item/ok", x => called = true);
            Assert.False(called);
        }

        [Fact]
        public async Task ACancelledRequestEndsCancelledWithoutAnErrorAlert()
        {
            fixture.Server.Answers["item/cancelled"] = (200, "{\"Name\":\"Late\"}");
            var cancellation = new CancellationTokenSource();
            cancellation.Cancel();
            var called = false;

            // The token is cancelled before the call. ThrowsAnyAsync also accepts derived types
            // such as TaskCanceledException, and the callback and error alert must both stay away.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => api.Get<Item>("item/cancelled", x => called = true, cancellationToken: cancellation.Token));

            Assert.False(called);
            Assert.DoesNotContain(fixture.Alerts.Shown, x => x.StartsWith("An error has occurred"));
        }

        [Fact]
        public async Task CachedAnswersServeUntilTheyExpireAndWhileOffline()
        {
            fixture.Server.Answers["item/cached"] = (200, "{\"Name\":\"First\"}");
            fixture.Server.Answers["item/fallback"] = (200, "{\"Name\":\"Stored\"}");

            // Trace: "First" is cached for 1 s. The changed answer still yields "First" from the
            // cache. After 1.1 s the entry has expired, so "Second" is fetched. The two server
            // hits show the second call never left the cache.
            Assert.Equal("First", (await Get("item/cached", CacheRetrievalOption.Always, TimeSpan.FromSeconds(1))).Name);
            fixture.Server.Answers["item/cached"] = (200, "{\"Name\":\"Second\"}");
            Assert.Equal("First", (await Get("item/cached", CacheRetrievalOption.Always, TimeSpan.FromSeconds(1))).Name);
            Thread.Sleep(1100);
            Assert.Equal("Second", (await Get("item/cached", CacheRetrievalOption.Always)).Name);
            Assert.Equal(2, fixture.Server.Hits["item/cached"]);

            // NetworkThenCache fetches while online, so "Fresh" replaces "Stored". Once offline,
            // it returns the last stored answer.
            Assert.Equal("Stored", (await Get("item/fallback", CacheRetrievalOption.NetworkThenCache)).Name);
            fixture.Server.Answers["item/fallback"] = (200, "{\"Name\":\"Fresh\"}");
            Assert.Equal("Fresh", (await Get("item/fallback", CacheRetrievalOption.NetworkThenCache)).Name);
            fixture.Reachability.Online = false;
            Assert.Equal("Fresh", (await Get("item/fallback", CacheRetrievalOption.NetworkThenCache)).Name);
        }

        [Fact]
        public async Task TheVaultsQueryAsksForTheVaultAndPEItIsGiven()
        {
            fixture.Server.Answers["pevault"] = (200, "[{\"Id\":3}]");

            // The callback gets the list of one vault that the answer holds.
            await fixture.Mediator.RequestAsync(new GetPEVaultsQuery { Id = 3, PEId = 601 }, x => Assert.Single(x));

            // Compared as an exact string, so order and casing count. RestrictByInspections=False
            // comes first although the test never set it, then Id and PEId.
            Assert.Equal("?RestrictByInspections=False&Id=3&PEId=601", fixture.Server.Queries["pevault"]);
        }

        [Fact]
        public async Task TheHttpMediatorShowsValidationErrorsOfA400InsteadOfCallingBack()
        {
            // The 400 body carries validation errors under execute/Rename. They must show as a
            // bulleted alert line, and the success callback must not run.
            fixture.Server.Answers["execute/Rename"] = (400, "{\"Errors\":[{\"PropertyName\":\"Name\",\"ErrorMessage\":\"Name is required\"}]}");
            var called = false;

            await fixture.Container.GetInstance<IHttpMediator>().Execute(new Rename(), () => called = true);

            Assert.False(called);
            Assert.Contains(fixture.Alerts.Shown, x => x.Contains("• Name is required"));
        }
    }
}
