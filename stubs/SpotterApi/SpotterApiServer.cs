// Stands in for the Spotter web API that the mobile app calls through ApiService
// (Torvevik.Core.Mobile.Common/Network/ApiService.cs): a small ASP.NET Core app on this
// machine whose state lives in memory, seeded at start from seed.json beside it.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;

namespace SpotterApi
{
    /// <summary>
    /// Starts the stand-in: from the command line on the "Urls" setting of appsettings.json, or
    /// in-process (tests) on a free localhost port.
    /// </summary>
    public class SpotterApiServer : IDisposable
    {
        private readonly WebApplication app;

        private SpotterApiServer(WebApplication app, string url, Store store)
        {
            this.app = app;
            this.Url = url.TrimEnd('/') + "/";
            this.Store = store;
        }

        /// <summary>
        /// The server's address with a trailing '/', e.g. "http://localhost:5080/".
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// The address the app's ApiUrl points at: Url + "api/".
        /// </summary>
        public string ApiUrl => Url + "api/";

        public Store Store { get; }

        public static void Main(string[] args)
        {
            var server = Build(args, null, null);
            Console.WriteLine($"Spotter API stand-in listening on {server.ApiUrl}");
            server.app.WaitForShutdown();
        }

        /// <summary>
        /// Starts the stand-in in-process and returns once it listens. Without a url it takes a free
        /// port on localhost; without a seed path it reads seed.json beside this assembly.
        /// </summary>
        public static SpotterApiServer Start(string seedPath = null, string url = null)
        {
            return Build(new string[0], url ?? "http://localhost:" + FreePort(), seedPath);
        }

        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)app).Dispose();
        }

        private static SpotterApiServer Build(string[] args, string url, string seedPath)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            url = url ?? builder.Configuration["Urls"] ?? "http://localhost:5080";
            builder.WebHost.UseUrls(url);

            var store = Store.Load(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            store.KeyLifetime = TimeSpan.TryParse(builder.Configuration["ApiKeyLifetime"], CultureInfo.InvariantCulture, out var lifetime) ? lifetime : TimeSpan.FromHours(1);
            var app = builder.Build();
            Routes.Map(app, store);
            app.Start();
            return new SpotterApiServer(app, url, store);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
