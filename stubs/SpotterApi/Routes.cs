// Stands in for the Spotter web API's paths that the mobile app calls (all under "api/"), in
// ApiService's wire format: bare JSON results, PascalCase names, enums as integers, 401 to refuse.
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Spotter.Common.Authentication;
using Spotter.Common.Devices;
using Spotter.Common.Reporting;

namespace SpotterApi
{
    /// <summary>
    /// One line per path: the method, the path under "api/", whether it needs the ApiKey header,
    /// and the Store rule that answers it. A null answer is a refusal (401).
    /// </summary>
    public static class Routes
    {
        public static void Map(WebApplication app, Store store)
        {
            Map(app, store, "POST", "authenticate", false, c => store.Authenticate(c.Read<AuthenticateUserCommand>()));
            Map(app, store, "GET", "loginuser", false, c => store.ListLoginUsers(c.Guid("devicekey"), c.Int("tenantId")));
            Map(app, store, "GET", "device", true, c => store.ListDevices(c.Session, c.Guid("DeviceKey")));
            Map(app, store, "POST", "device", true, c => store.SaveDevice(c.Session, c.Read<SaveDeviceCommand>()));
            Map(app, store, "DELETE", "device", true, c => store.DeleteDevice(c.Session, c.Int("Id"), c.Guid("DeviceKey")));
            Map(app, store, "GET", "device/configuration", true, c => store.Configuration(c.Session, c.Guid("DeviceKey"), c.Query("PlatformName"), c.BaseUrl));
            Map(app, store, "GET", "user", true, c => store.ListUsers(c.Session, c.Has("ApiKey"), c.Query("ApiKey")));
            Map(app, store, "GET", "template/tree", true, c => store.ListTemplates(c.Session, c.Guid("deviceKey"), c.Int("PEVault_PEId")));
            Map(app, store, "GET", "pevault", true, c => store.ListVaults(c.Session, c.Bool("RestrictByInspections")));
            Map(app, store, "GET", "inspection", true, c => store.ListInspections(c.Session, c.Query("SearchTerm"), c.Date("StartDate"), c.Date("EndDate"), c.Int("Take"), c.Int("PEVault_PEId")));
            Map(app, store, "POST", "inspection/report", true, c => store.Report(c.Session, c.Read<FetchReportCommand>()));
            Map(app, store, "GET", "announcement", true, c => store.ListAnnouncements(c.Session, c.Bool("GetOnlyActive"), c.Query("PlatformName")));
            Map(app, store, "GET", "update", true, c => store.ListUpdates(c.Bool("GetOnlyActive"), c.Query("PlatformName")));

            // The tenant logos named by device/configuration; the app downloads them without a key.
            app.MapGet("api/logo/{name}", (string name) =>
            {
                var path = store.LogoFile(name);
                return path == null ? Results.NotFound() : Results.File(path, "image/png");
            });
        }

        private static void Map(WebApplication app, Store store, string method, string path, bool keyed, Func<Call, object> answer)
        {
            app.MapMethods("api/" + path, new[] { method }, async context =>
            {
                var body = await new StreamReader(context.Request.Body).ReadToEndAsync();
                object result;
                lock (store)
                {
                    var session = store.FindSession(context.Request.Headers["ApiKey"].FirstOrDefault());
                    result = keyed && session == null ? null : answer(new Call(context.Request, session, body));
                }

                if (result == null)
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }

                if (result is byte[] pdf)
                {
                    context.Response.ContentType = "application/pdf";
                    await context.Response.Body.WriteAsync(pdf);
                    return;
                }

                context.Response.ContentType = "application/json; charset=utf-8";
                await context.Response.WriteAsync(JsonConvert.SerializeObject(result, Store.Json));
            });
        }

        /// <summary>
        /// One request as the rules read it. Query values come unencoded from the app (dates in the
        /// device's culture, bools as True/False), so each is parsed leniently and a value that does
        /// not parse counts as absent.
        /// </summary>
        public class Call
        {
            private readonly HttpRequest request;
            private readonly string body;

            public Call(HttpRequest request, Session session, string body)
            {
                this.request = request;
                this.Session = session;
                this.body = body;
            }

            public Session Session { get; }

            public string BaseUrl => $"{request.Scheme}://{request.Host}/";

            public bool Has(string name) => request.Query.ContainsKey(name);

            public string Query(string name)
            {
                var value = request.Query[name].FirstOrDefault();
                return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
            }

            public int? Int(string name) => int.TryParse(Query(name), out var value) ? value : (int?)null;

            public bool Bool(string name) => bool.TryParse(Query(name), out var value) && value;

            public Guid? Guid(string name) => System.Guid.TryParse(Query(name), out var value) ? value : (Guid?)null;

            public DateTime? Date(string name) => Store.ParseDate(Query(name));

            public T Read<T>() where T : class
            {
                try
                {
                    return JsonConvert.DeserializeObject<T>(body, Store.Json);
                }
                catch (JsonException)
                {
                    return null;
                }
            }
        }
    }
}
