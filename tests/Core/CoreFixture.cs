/*
 * Builds one shared test environment for the core, wired in the same order the app uses. It
 * provides a SimpleInjector container, a temp folder for the SQLite files, an in-memory key-value
 * store seeded with user id 7, and a local HttpListener server that the API service calls. The
 * constructor order matters. Join registers the platform services and the common configuration.
 * IApiService is then registered against the server URL, and CoreIocConfiguration runs. Only after
 * that does App.Configure resolve its services. The container locks on its first resolve, so every
 * registration has to come before this point. Dispose stops the server and then deletes the
 * folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SimpleInjector;
using SQLite.Net.Interop;
using SQLite.Net.Platform.XamarinAndroid;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Common.Configuration;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Mobile.Common.Logger;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Mobile.Core.Configuration;
using Spotter.Mobile.Core.Features.Logging;
using Spotter.Mobile.Core.Mediator;
using Spotter.Mobile.Core.PlatformServices;
using Xunit;

namespace Spotter.Tests.Core
{
    /// <summary>
    /// xUnit creates a single CoreFixture for every test class in the "Core" collection and does
    /// not run those classes in parallel with each other, so they all share one container, one
    /// database and one server.
    /// </summary>
    [CollectionDefinition("Core")]
    public class CoreCollection : ICollectionFixture<CoreFixture>
    {
    }

    /// <summary>
    /// The core joined as the app joins it: a SimpleInjector container configured by
    /// CoreCommonConfiguration and CoreIocConfiguration, SQLite files in a temp folder, App
    /// configured, and simple platform services in place of the Android ones. A local HTTP server
    /// answers the API calls.
    /// </summary>
    public class CoreFixture : IDisposable
    {
        /// <summary>
        /// A new GUID in "N" form gives each run its own folder, so two runs never share or delete
        /// each other's SQLite files.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "spotter-core-" + Guid.NewGuid().ToString("N"));
        public readonly Container Container = new Container();
        /// <summary>
        /// The server starts listening in its own constructor, so Server.Url is ready before the
        /// field initialisers finish and the container is configured.
        /// </summary>
        public readonly TestServer Server = new TestServer();
        /// <summary>
        /// The same instances are registered in the container and kept here, so code outside can
        /// read the recorded alerts or switch Online.
        /// </summary>
        public readonly Alerts Alerts = new Alerts();
        public readonly Reachability Reachability = new Reachability();

        public CoreFixture()
        {
            Directory.CreateDirectory(Folder);
            var storage = new Storage();
            // This user id is what the inspection tests later see as AnsweredById 7 and as the
            // dashboard's own user.
            storage.Store("UserId", "7");

            Join(Container, Server.Url, Folder, storage, Reachability, Alerts);
            // The lambda resolves IMediator and ILogger only when IApiService is first requested,
            // so they only need to be registered by then, not at this point.
            Container.Register<IApiService>(() => new ApiService(Server.Url, Reachability, Alerts, Container.GetInstance<IMediator>(), Container.GetInstance<ILogger>()));
            CoreIocConfiguration.Configure(Container);

            // App.Configure receives four no-op callbacks and Container.GetInstance as its
            // resolver. Because these calls resolve instances, the container locks here, and any
            // registration made after this would throw.
            App.Configure(Container.GetInstance<IReachability>(), Container.GetInstance<IRollingInsightsLogger>(), Container.GetInstance<IKeyValueStorageService>(),
                Container.GetInstance<IMessenger>(), () => { }, () => { }, () => { }, () => { }, Container.GetInstance, "Android", "Test");
        }

        /// <summary>
        /// The mediator is resolved on every access rather than cached.
        /// </summary>
        public IAsyncMediator Mediator => Container.GetInstance<IAsyncMediator>();

        /// <summary>
        /// The platform services and CoreCommonConfiguration, as the app registers them; the
        /// caller then registers its IApiService and runs CoreIocConfiguration.
        /// </summary>
        public static void Join(Container container, string url, string folder, Storage storage, Reachability reachability, Alerts alerts)
        {
            // SimpleInjector normally throws when a service type is registered twice. With this
            // option set, the later registration replaces the earlier one.
            container.Options.AllowOverridingRegistrations = true;
            container.RegisterInstance<ISQLitePlatform>(new SQLitePlatformAndroid());
            container.RegisterInstance<IMessenger>(new Messenger());
            container.RegisterInstance<IReachability>(reachability);
            container.RegisterInstance<IConfirmableAlertView>(alerts);
            container.RegisterInstance<IKeyValueStorageService>(storage);
            container.RegisterInstance<IFirebaseLogger>(new FirebaseLogger());
            // Create makes the database file when it is missing. FullMutex opens the connection in
            // serialized mode so it can be used from several threads. The two assemblies passed
            // are the ones that contain CacheItem and App.
            CoreCommonConfiguration.Configure(container, url, folder, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex,
                new[] { typeof(CacheItem).Assembly, typeof(App).Assembly });
        }

        public void Dispose()
        {
            // The server is stopped first, and then the folder is removed recursively together
            // with the SQLite files inside it.
            Server.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Records alerts as text instead of showing them. Show and ShowConfirm store "title: message",
    /// while ShowError stores only the message. The button arguments and actions are ignored, so
    /// confirm actions never run.
    /// </summary>
    public class Alerts : IConfirmableAlertView
    {
        public readonly ConcurrentQueue<string> Shown = new ConcurrentQueue<string>();
        public void Show(string title, string message, string cancelTitle = "OK", params string[] otherButtons) => Shown.Enqueue(title + ": " + message);
        public void ShowError(string message, string cancelTitle = "OK") => Shown.Enqueue(message);
        public void ShowConfirm(string message, Dictionary<string, Action> actions = null, string title = "Are You Sure?", string cancelTitle = "No", Action cancelAction = null) => Shown.Enqueue(title + ": " + message);
    }

    public class Reachability : IReachability
    {
        /// <summary>
        /// CanReachHost returns this field as it is, and Configure ignores the host it is given.
        /// </summary>
        public bool Online = true;
        public bool CanReachHost() => Online;
        public void Configure(string apiHost) { }
    }

    /// <summary>
    /// An in-memory store. GetByKey returns null for an unknown key, Store overwrites an existing
    /// value, and deleting a missing key does nothing.
    /// </summary>
    public class Storage : IKeyValueStorageService
    {
        private readonly ConcurrentDictionary<string, string> values = new ConcurrentDictionary<string, string>();
        public string GetByKey(string key) => values.TryGetValue(key, out var value) ? value : null;
        public void Store(string key, string value) => values[key] = value;
        public void Delete(string key) => values.TryRemove(key, out _);
    }

    /// <summary>
    /// Discards every error and tracking call.
    /// </summary>
    public class FirebaseLogger : IFirebaseLogger
    {
        public void LogError(string error) { }
        public void Track(string item, string key = null, string value = null) { }
        public void Track(string item, IDictionary<string, string> variables) { }
    }

    /// <summary>
    /// Answers each path under /api/ with the status and body set for it, counts the requests and
    /// keeps the last query string of each path.
    /// </summary>
    public class TestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// All three maps are keyed by the path after "/api/". For example, a request to
        /// ".../api/a/b?x=1" uses the key "a/b", adds one to Hits["a/b"] and stores "?x=1" in
        /// Queries.
        /// </summary>
        public readonly ConcurrentDictionary<string, (int Status, string Body)> Answers = new ConcurrentDictionary<string, (int, string)>();
        public readonly ConcurrentDictionary<string, int> Hits = new ConcurrentDictionary<string, int>();
        public readonly ConcurrentDictionary<string, string> Queries = new ConcurrentDictionary<string, string>();

        public TestServer()
        {
            // HttpListener prefixes must end with a slash. The port comes from FreePort.
            Url = "http://localhost:" + FreePort() + "/api/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // The serve loop runs on the thread pool and is not awaited, so the constructor
            // returns straight away.
            Task.Run(Serve);
        }

        public string Url { get; }

        public static int FreePort()
        {
            // Binding to port 0 lets the OS pick an unused loopback port. The probe is stopped so
            // HttpListener can bind that port itself.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task Serve()
        {
            // Requests are handled one at a time. The next context is only accepted after the
            // current response has been closed.
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Once Dispose closes the listener, this wait throws, and the catch ends the
                    // loop.
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                // Cuts off the first five characters, so "/api/x/y" becomes "x/y" and nested paths
                // keep their full remainder.
                var path = context.Request.Url.AbsolutePath.Substring("/api/".Length);
                // The first request to a path stores 1, and each later request adds one.
                Hits.AddOrUpdate(path, 1, (key, count) => count + 1);
                Queries[path] = context.Request.Url.Query;
                (int Status, string Body) answer = Answers.TryGetValue(path, out var found) ? found : (404, "");
                var bytes = Encoding.UTF8.GetBytes(answer.Body);
                context.Response.StatusCode = answer.Status;
                // The content type is JSON for every response, including the 404 ones.
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                // Closing finishes the response. Without it the client would keep waiting for the
                // body to end.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            // Stops listening, which makes the pending GetContextAsync in Serve throw so that the
            // loop returns.
            listener.Close();
        }
    }
}
