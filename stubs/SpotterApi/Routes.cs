// Stands in for the Spotter web API's paths that the mobile app calls (all under "api/"), in
// ApiService's wire format: bare JSON results, PascalCase names, enums as integers, 401 to refuse,
// multipart form data for uploads.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Spotter.Common.Authentication;
using Spotter.Common.Devices;
using Spotter.Common.Diagnostics;
using Spotter.Common.Inspections;
using Spotter.Common.InspectionTree;
using Spotter.Common.Questions;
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
            Map(app, store, "POST", "inspection/submit", true, c => store.Submit(c.Session, c.Read<SubmitInspectionCommand>()?.Inspection ?? c.Read<InspectionTreeDto>()));
            Map(app, store, "POST", "inspection/routetouser", true, c => store.RouteToUser(c.Session, c.Read<RouteInspectionCommand>()));
            Map(app, store, "POST", "inspection/routeonly", true, c => store.RouteOnly(c.Session, c.Read<RouteOnlyInspectionCommand>()));
            Map(app, store, "GET", "inspection/tree", true, c => store.InspectionContract(c.Session, c.Int("inspectionId"), c.Bool("HideUnansweredQuestions"), c.BaseUrl));
            Map(app, store, "POST", "inspection/{id:int}", true, c => store.SaveInspection(c.Session, c.Id, c.Read<SaveInspectionCommand>()));
            Map(app, store, "DELETE", "inspection/{id:int}", true, c => store.DeleteInspection(c.Session, c.Id));
            Map(app, store, "POST", "questionmedia/{id:int}", true, c => store.SaveMedia(c.Session, c.Id, c.FieldInt("QuestionId"), c.Field<MediaType>("MediaType"), c.File, c.BaseUrl));
            Map(app, store, "POST", "diagnostic/info", true, c => store.KeepDiagnosticInfo(c.Session, c.Read<SendDiagnosticInfoCommand>()));
            Map(app, store, "POST", "diagnostic/logs", true, c => store.KeepDiagnosticLogs(c.Session, c.Read<SendDiagnosticLogsCommand>()));
            Map(app, store, "POST", "diagnostic/db", true, c => store.KeepDiagnosticDb(c.Session, c.Field("UserEmail"), c.File));
            Map(app, store, "GET", "announcement", true, c => store.ListAnnouncements(c.Session, c.Bool("GetOnlyActive"), c.Query("PlatformName")));
            Map(app, store, "GET", "update", true, c => store.ListUpdates(c.Bool("GetOnlyActive"), c.Query("PlatformName")));

            // The tenant logos named by device/configuration; the app downloads them without a key.
            app.MapGet("api/logo/{name}", (string name) =>
            {
                var path = store.LogoFile(name);
                return path == null ? Results.NotFound() : Results.File(path, "image/png");
            });

            // The media files uploaded to questionmedia/{id}, at the ReviewUrl of inspection/tree;
            // the access token in the path is the key.
            app.MapGet("api/media/{token}", (string token) =>
            {
                Upload file;
                lock (store)
                {
                    file = store.MediaFile(token);
                }

                return file == null ? Results.NotFound() : Results.File(file.Bytes, file.ContentType ?? "application/octet-stream");
            });
        }

        private static void Map(WebApplication app, Store store, string method, string path, bool keyed, Func<Call, object> answer)
        {
            app.MapMethods("api/" + path, new[] { method }, async context =>
            {
                var form = context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : null;
                var body = form == null ? await new StreamReader(context.Request.Body).ReadToEndAsync() : "";
                var upload = form?.Files["file"] is IFormFile file ? await Read(file) : null;
                object result;
                string json = null;
                lock (store)
                {
                    var session = store.FindSession(context.Request.Headers["ApiKey"].FirstOrDefault());
                    result = keyed && session == null ? null : answer(new Call(context.Request, session, body, form, upload));
                    json = result == null || result is byte[] ? null : JsonConvert.SerializeObject(result, Store.Json);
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
                await context.Response.WriteAsync(json);
            });
        }

        private static async Task<Upload> Read(IFormFile file)
        {
            var bytes = new MemoryStream();
            await file.CopyToAsync(bytes);
            return new Upload { FileName = file.FileName, ContentType = file.ContentType, Bytes = bytes.ToArray() };
        }

        /// <summary>
        /// One request as the rules read it. Query values come unencoded from the app (dates in the
        /// device's culture, bools as True/False) and form fields as ToString() values (enums by
        /// name), so each is parsed leniently and a value that does not parse counts as absent.
        /// </summary>
        public class Call
        {
            private readonly HttpRequest request;
            private readonly string body;
            private readonly IFormCollection form;

            public Call(HttpRequest request, Session session, string body, IFormCollection form, Upload file)
            {
                this.request = request;
                this.Session = session;
                this.body = body;
                this.form = form;
                this.File = file;
            }

            public Session Session { get; }

            /// <summary>
            /// The "file" part of a multipart upload, or null.
            /// </summary>
            public Upload File { get; }

            /// <summary>
            /// The {id} of the path.
            /// </summary>
            public int? Id => int.TryParse(request.RouteValues["id"] as string, out var value) ? value : (int?)null;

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

            public string Field(string name)
            {
                var value = form?[name].FirstOrDefault();
                return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
            }

            public int? FieldInt(string name) => int.TryParse(Field(name), out var value) ? value : (int?)null;

            public T? Field<T>(string name) where T : struct, Enum => Enum.TryParse<T>(Field(name), true, out var value) ? value : (T?)null;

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
