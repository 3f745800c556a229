// Stands in for the Spotter web API's data and rules: tenants, users, devices, templates, vaults,
// inspections with their media files, announcements, updates and diagnostics, held in memory and
// seeded from seed.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Spotter.Common.Announcements;
using Spotter.Common.Authentication;
using Spotter.Common.Devices;
using Spotter.Common.Diagnostics;
using Spotter.Common.Inspections;
using Spotter.Common.InspectionTree;
using Spotter.Common.PEVaults;
using Spotter.Common.QuestionMedia;
using Spotter.Common.Questions;
using Spotter.Common.Reporting;
using Spotter.Common.Routing;
using Spotter.Common.Tenants;
using Spotter.Common.Updates;
using Spotter.Common.Users;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace SpotterApi
{
    public class Tenant
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string PrimaryColorHex { get; set; }
        public string SecondaryColorHex { get; set; }
        public MediaQuality PhotoQuality { get; set; }
        public MediaQuality VideoQuality { get; set; }
        public bool LoginDropdownEnabled { get; set; }
        public bool ShouldTrackLocation { get; set; }
        public string LogoFile { get; set; }
        public string SmallLogoFile { get; set; }
        public List<PEVaultDto> Vaults { get; set; }
        public List<InspectionTreeDto> Templates { get; set; }
        public List<InspectionTreeDto> Inspections { get; set; }
    }

    public class User
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public string Password { get; set; }
        public bool IsActive { get; set; }
        public bool CanLogInOnAllDevices { get; set; }
        public DateTime Created { get; set; }

        /// <summary>
        /// When set, sign-in asks for this code in a second round.
        /// </summary>
        public int? VerifyCode { get; set; }

        public List<Membership> Tenants { get; set; }
    }

    /// <summary>
    /// A user's place in one tenant: the names of the roles held there.
    /// </summary>
    public class Membership
    {
        public int TenantId { get; set; }
        public List<string> Roles { get; set; }
    }

    public class Device
    {
        public int Id { get; set; }
        public int TenantId { get; set; }
        public Guid DeviceKey { get; set; }
        public string FriendlyName { get; set; }
        public bool LimitToSpecificUsers { get; set; }
        public bool IncludeGlobalUsers { get; set; }
        public bool LimitToSpecificInspections { get; set; }
        public bool IncludeGlobalInspections { get; set; }
        public List<int> UserIds { get; set; }
        public List<int> InspectionIds { get; set; }
    }

    /// <summary>
    /// An issued API key, bound to a user, a tenant and a device.
    /// </summary>
    public class Session
    {
        public string Key { get; set; }
        public int UserId { get; set; }
        public int TenantId { get; set; }
        public Guid? DeviceKey { get; set; }
        public DateTime Expires { get; set; }
    }

    /// <summary>
    /// The "file" part of a multipart upload.
    /// </summary>
    public class Upload
    {
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public byte[] Bytes { get; set; }
    }

    /// <summary>
    /// What a device sent for support: its info, its log or its database, with who and when.
    /// </summary>
    public class Diagnostic
    {
        public string Kind { get; set; }
        public DateTime Received { get; set; }
        public int UserId { get; set; }
        public int TenantId { get; set; }
        public string UserEmail { get; set; }
        public string Text { get; set; }
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// The stand-in's whole state. Each public method answers one path from the state and the
    /// request; null means refused.
    /// </summary>
    public class Store
    {
        public static readonly JsonSerializerSettings Json = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Utc };

        private static readonly CultureInfo[] DateCultures = { CultureInfo.CurrentCulture, CultureInfo.InvariantCulture, new CultureInfo("en-US"), new CultureInfo("en-GB") };

        private string folder;
        private int nextId = 1000;

        public List<RoleDto> Roles { get; set; }
        public List<Tenant> Tenants { get; set; }
        public List<User> Users { get; set; }
        public List<Device> Devices { get; set; }
        public List<AnnouncementDto> Announcements { get; set; }
        public List<UpdateDto> Updates { get; set; }

        [JsonIgnore]
        public List<Session> Sessions { get; } = new List<Session>();

        /// <summary>
        /// How long an issued API key is accepted (the ApiKeyLifetime setting).
        /// </summary>
        [JsonIgnore]
        public TimeSpan KeyLifetime { get; set; } = TimeSpan.FromHours(1);

        /// <summary>
        /// Uploaded media files by access token, the last segment of their download URL.
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, Upload> MediaFiles { get; } = new Dictionary<string, Upload>();

        [JsonIgnore]
        public List<Diagnostic> Diagnostics { get; } = new List<Diagnostic>();

        /// <summary>
        /// Who has signed in on which device for which tenant: the login dropdown lists them.
        /// </summary>
        [JsonIgnore]
        public HashSet<(int TenantId, Guid DeviceKey, int UserId)> SignIns { get; } = new HashSet<(int, Guid, int)>();

        public static Store Load(string seedPath)
        {
            var store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(seedPath), Json);
            store.folder = Path.GetDirectoryName(Path.GetFullPath(seedPath));
            store.Fill();
            return store;
        }

        public static DateTime? ParseDate(string text)
        {
            foreach (var culture in DateCultures)
            {
                if (DateTime.TryParse(text, culture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var date))
                {
                    return date;
                }
            }

            return null;
        }

        public Session FindSession(string key)
        {
            return Sessions.FirstOrDefault(x => x.Key == key && x.Expires > DateTime.UtcNow);
        }

        /// <summary>
        /// Sign-in in rounds, as LoginActivity drives it: the first round (TenantId null or -1)
        /// answers the user's tenants without a key; a user with a verification code is asked for
        /// it then, and a later round must carry it; a round with a chosen tenant gets a key.
        /// </summary>
        public ApiUserDto Authenticate(AuthenticateUserCommand command)
        {
            var user = Users.FirstOrDefault(x => string.Equals(x.EmailAddress, command?.EmailAddress, StringComparison.OrdinalIgnoreCase));
            if (user == null || !user.IsActive || user.Password != command.Password)
            {
                return null;
            }

            var tenantChosen = command.TenantId.HasValue && command.TenantId != -1;
            var code = command.PEVerifyCode ?? 0;
            if (user.VerifyCode.HasValue && code != user.VerifyCode)
            {
                if (code != 0 || tenantChosen)
                {
                    return null;
                }

                Console.WriteLine($"Verification code for {user.EmailAddress}: {user.VerifyCode}");
                var asked = ToUser<ApiUserDto>(user, null);
                asked.PEVerifyCodeRequired = true;
                return asked;
            }

            if (!tenantChosen)
            {
                var choose = ToUser<ApiUserDto>(user, null);
                choose.TenantRequired = true;
                return choose;
            }

            var tenantId = command.TenantId.Value;
            var device = Devices.FirstOrDefault(x => x.TenantId == tenantId && x.DeviceKey == command.DeviceKey);
            if (MembershipIn(user, tenantId) == null || (device != null && !MayUse(device, user)) || !PermissionNames(user, tenantId).Contains(Permissions.AccessApp))
            {
                return null;
            }

            var session = new Session { Key = Guid.NewGuid().ToString("N"), UserId = user.Id, TenantId = tenantId, DeviceKey = command.DeviceKey, Expires = DateTime.UtcNow.Add(KeyLifetime) };
            Sessions.Add(session);
            if (command.DeviceKey.HasValue)
            {
                SignIns.Add((tenantId, command.DeviceKey.Value, user.Id));
            }

            var result = ToUser<ApiUserDto>(user, tenantId);
            result.ApiKey = session.Key;
            return result;
        }

        public List<LoginUserDto> ListLoginUsers(Guid? deviceKey, int? tenantId)
        {
            var tenant = Tenants.FirstOrDefault(x => x.Id == tenantId);
            return Users
                .Where(x => tenant != null && tenant.LoginDropdownEnabled && x.IsActive && MembershipIn(x, tenant.Id) != null && SignIns.Contains((tenant.Id, deviceKey ?? Guid.Empty, x.Id)))
                .Select(x => new LoginUserDto { Id = x.Id, Name = x.Name, EmailAddress = x.EmailAddress })
                .ToList();
        }

        public List<DeviceDto> ListDevices(Session session, Guid? deviceKey)
        {
            return Devices.Where(x => x.TenantId == session.TenantId && (deviceKey == null || x.DeviceKey == deviceKey)).Select(ToDto).ToList();
        }

        /// <summary>
        /// Without an Id the device is found by its key in the caller's tenant, or added; a name is
        /// taken when sent. The restriction flags and lists are admin settings the app never
        /// sends, so false or null leaves them as they are.
        /// </summary>
        public DeviceDto SaveDevice(Session session, SaveDeviceCommand command)
        {
            if (command == null)
            {
                return null;
            }

            var device = Devices.FirstOrDefault(x => x.TenantId == session.TenantId && (command.Id.HasValue ? x.Id == command.Id : x.DeviceKey == command.DeviceKey));
            if (device == null)
            {
                if (command.Id.HasValue)
                {
                    return null;
                }

                device = new Device { Id = Devices.Select(x => x.Id).DefaultIfEmpty().Max() + 1, TenantId = session.TenantId, DeviceKey = command.DeviceKey, UserIds = new List<int>(), InspectionIds = new List<int>() };
                Devices.Add(device);
                Console.WriteLine($"Device {device.DeviceKey} linked to tenant {device.TenantId}");
            }

            device.FriendlyName = command.FriendlyName ?? device.FriendlyName;
            device.LimitToSpecificUsers |= command.LimitToSpecificUsers;
            device.IncludeGlobalUsers |= command.IncludeGlobalUsers;
            device.LimitToSpecificInspections |= command.LimitToSpecificInspections;
            device.IncludeGlobalInspections |= command.IncludeGlobalInspections;
            device.UserIds = command.UserIds ?? device.UserIds;
            device.InspectionIds = command.InspectionIds ?? device.InspectionIds;
            return ToDto(device);
        }

        /// <summary>
        /// Unlinks the device from the caller's tenant and withdraws the keys and sign-ins made on it.
        /// </summary>
        public string DeleteDevice(Session session, int? id, Guid? deviceKey)
        {
            var device = Devices.FirstOrDefault(x => x.TenantId == session.TenantId && (id > 0 ? x.Id == id : x.DeviceKey == deviceKey));
            if (device == null)
            {
                return null;
            }

            Devices.Remove(device);
            Sessions.RemoveAll(x => x.TenantId == device.TenantId && x.DeviceKey == device.DeviceKey);
            SignIns.RemoveWhere(x => x.TenantId == device.TenantId && x.DeviceKey == device.DeviceKey);
            return $"Device {device.DeviceKey} unlinked";
        }

        public DeviceConfigurationDto Configuration(Session session, Guid? deviceKey, string platformName, string baseUrl)
        {
            var tenant = Tenants.First(x => x.Id == session.TenantId);
            var device = Devices.FirstOrDefault(x => x.TenantId == tenant.Id && x.DeviceKey == (deviceKey ?? session.DeviceKey));
            Func<string, string> logoUrl = file => file == null ? null : baseUrl + "api/logo/" + file;
            return new DeviceConfigurationDto
            {
                TenantId = tenant.Id,
                LogoPath = logoUrl(tenant.LogoFile),
                SmallLogoPath = logoUrl(tenant.SmallLogoFile ?? tenant.LogoFile),
                ReportLogoPath = logoUrl(tenant.LogoFile),
                PrimaryColorHex = tenant.PrimaryColorHex ?? ConfigurationColors.Primary,
                SecondaryColorHex = tenant.SecondaryColorHex ?? ConfigurationColors.Secondary,
                PhotoQuality = tenant.PhotoQuality,
                VideoQuality = tenant.VideoQuality,
                LoginDropdownEnabled = tenant.LoginDropdownEnabled,
                ShouldTrackLocation = tenant.ShouldTrackLocation,
                IsLinked = device != null,
                FriendlyName = device?.FriendlyName,
                Update = ListUpdates(true, platformName).FirstOrDefault()
            };
        }

        /// <summary>
        /// With an ApiKey in the query: the user who owns that key, or none. Without: the active
        /// users of the caller's tenant.
        /// </summary>
        public List<UserDto> ListUsers(Session session, bool byKey, string apiKey)
        {
            if (byKey)
            {
                var owner = FindSession(apiKey);
                return Users.Where(x => owner != null && x.Id == owner.UserId).Select(x => ToUser<UserDto>(x, owner.TenantId)).ToList();
            }

            return Users.Where(x => x.IsActive && MembershipIn(x, session.TenantId) != null).Select(x => ToUser<UserDto>(x, session.TenantId)).ToList();
        }

        /// <summary>
        /// The tenant's active templates the device may use: all of them, or, on a device limited
        /// to specific inspections, those it lists plus the global ones when it includes them.
        /// </summary>
        public List<InspectionTreeDto> ListTemplates(Session session, Guid? deviceKey, int? vault)
        {
            var tenant = Tenants.First(x => x.Id == session.TenantId);
            var device = Devices.FirstOrDefault(x => x.TenantId == tenant.Id && x.DeviceKey == (deviceKey ?? session.DeviceKey));
            return tenant.Templates
                .Where(x => x.IsActive && (vault == null || InVault(x, vault.Value)))
                .Where(x => device == null || !device.LimitToSpecificInspections || device.InspectionIds.Contains(x.Id) || (device.IncludeGlobalInspections && x.ShowOnAllDevices))
                .ToList();
        }

        public List<PEVaultDto> ListVaults(Session session, bool restrictByInspections)
        {
            var tenant = Tenants.First(x => x.Id == session.TenantId);
            var used = tenant.Templates.Where(x => x.IsActive).Concat(tenant.Inspections).ToList();
            return tenant.Vaults.Where(v => !restrictByInspections || used.Any(x => InVault(x, v.PEId))).ToList();
        }

        /// <summary>
        /// The stored inspections of the tenant assigned to the caller (a routed one belongs to
        /// the user it was routed to), filtered by name, by submitted (else modified) date and by
        /// vault, newest first.
        /// </summary>
        public List<InspectionDto> ListInspections(Session session, string searchTerm, DateTime? start, DateTime? end, int? take, int? vault)
        {
            var tenant = Tenants.First(x => x.Id == session.TenantId);
            return tenant.Inspections
                .Where(x => !x.IsDeleted && x.AssignedToUserId == session.UserId)
                .Where(x => searchTerm == null || (x.Name ?? "").IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0)
                .Where(x => (start == null || (x.SubmittedDate ?? x.Modified) >= start) && (end == null || (x.SubmittedDate ?? x.Modified) <= end))
                .Where(x => vault == null || InVault(x, vault.Value))
                .OrderByDescending(x => x.SubmittedDate ?? x.Modified)
                .Take(take > 0 ? take.Value : 50)
                .Select(Copy<InspectionDto>)
                .ToList();
        }

        /// <summary>
        /// The PDF report of one of the caller's tenant's stored inspections, found by Id, else
        /// (Id 0) by InspectionGuid; null when there is no such inspection.
        /// </summary>
        public byte[] Report(Session session, FetchReportCommand command)
        {
            var tenant = Tenants.First(x => x.Id == session.TenantId);
            var inspection = tenant.Inspections.FirstOrDefault(x => !x.IsDeleted && command != null
                && (command.InspectionId != 0 ? x.Id == command.InspectionId : x.InspectionGuid != null && x.InspectionGuid == command.InspectionGuid));
            return inspection == null ? null : ReportPdf.Build(inspection, tenant.Name);
        }

        /// <summary>
        /// Stores a submitted tree in the caller's tenant: the same inspection again when its
        /// InspectionGuid (else its Id) is known, a new one otherwise. Items without an Id are
        /// numbered, media keep the ClientId sent (or get one) and the file already uploaded for
        /// it, State is kept as sent, the route history stays the server's, and the caller
        /// becomes assignee and last editor.
        /// </summary>
        public InspectionTreeDto Submit(Session session, InspectionTreeDto tree)
        {
            if (tree == null)
            {
                return null;
            }

            var inspections = Tenants.First(x => x.Id == session.TenantId).Inspections;
            var known = inspections.FirstOrDefault(x => tree.InspectionGuid != null && x.InspectionGuid == tree.InspectionGuid)
                ?? inspections.FirstOrDefault(x => tree.Id != 0 && x.Id == tree.Id);
            var now = DateTime.UtcNow;
            tree.Id = known?.Id ?? ++nextId;
            tree.Created = known?.Created ?? (tree.Created == default ? now : tree.Created);
            tree.Modified = now;
            tree.SubmittedDate ??= now;
            tree.AssignedToUserId = tree.LastModifiedById = session.UserId;
            tree.User = Users.First(x => x.Id == session.UserId).Name;
            tree.Routes = known?.Routes ?? new List<InspectionRouteDto>();
            tree.HasRoutes = tree.Routes.Any();
            Fill(tree);
            var uploaded = known == null ? new List<QuestionMediaDto>() : AllQuestions(known).SelectMany(x => x.Media).Where(x => x.AccessToken != null).ToList();
            foreach (var media in AllQuestions(tree).SelectMany(x => x.Media).Where(x => x.AccessToken == null))
            {
                media.AccessToken = uploaded.FirstOrDefault(x => x.ClientId == media.ClientId)?.AccessToken;
            }

            var questions = tree.Categories.Where(x => !x.IsNotApplicable).SelectMany(x => x.Questions).ToList();
            tree.PercentComplete = questions.Count == 0 ? 100 : Math.Round(100m * questions.Count(Answered) / questions.Count);
            inspections.Remove(known);
            inspections.Add(tree);
            return tree;
        }

        /// <summary>
        /// Submits the tree as Submit does, then routes it as RouteOnly does, leaving State as sent.
        /// </summary>
        public InspectionTreeDto RouteToUser(Session session, RouteInspectionCommand command)
        {
            if (command?.Inspection == null || Target(session, command.ToUserId) == null)
            {
                return null;
            }

            return Route(session, Submit(session, command.Inspection), command.ToUserId, command.Note);
        }

        /// <summary>
        /// Routes a stored inspection of the caller's tenant to another of its users and marks it
        /// Routed: it leaves the sender's list for the target's, who completes it.
        /// </summary>
        public InspectionTreeDto RouteOnly(Session session, RouteOnlyInspectionCommand command)
        {
            var inspection = FindInspection(session, command?.InspectionId);
            var routed = inspection == null ? null : Route(session, inspection, command.ToUserId, command.Note);
            if (routed != null)
            {
                routed.State = InspectionState.Routed;
            }

            return routed;
        }

        /// <summary>
        /// A stored inspection of the caller's tenant as InspectionContract. Its State takes the
        /// contract's six values, where 5 (EnRoute) tells the app it is not submitted; each media
        /// item gets the ReviewUrl its file downloads from; and when hideUnanswered is asked for a
        /// submitted inspection, unanswered questions are left out (a routed one keeps them all,
        /// since its new user still has to answer them).
        /// </summary>
        public JObject InspectionContract(Session session, int? id, bool hideUnanswered, string baseUrl)
        {
            var stored = FindInspection(session, id);
            if (stored == null)
            {
                return null;
            }

            var tree = Copy<InspectionTreeDto>(stored);
            var state = ContractState(tree.State);
            if (hideUnanswered && state != (int)InspectionState.EnRoute)
            {
                tree.Info = AnsweredOnly(tree.Info);
                tree.Categories.ForEach(x => x.Questions = AnsweredOnly(x.Questions));
            }

            var contract = JObject.FromObject(tree, JsonSerializer.Create(Json));
            contract["State"] = state;
            contract["LogoUrl"] = Tenants.First(x => x.Id == session.TenantId).LogoFile is string logo ? baseUrl + "api/logo/" + logo : null;
            foreach (var media in contract.SelectTokens("$..Media[*]").OfType<JObject>())
            {
                media["ReviewUrl"] = media.Value<string>("AccessToken") is string token && MediaFiles.ContainsKey(token) ? MediaUrl(baseUrl, token) : null;
            }

            // The contract's YesNoYesFlag is not nullable.
            contract.Descendants().OfType<JProperty>().Where(x => x.Name == "YesNoYesFlag" && x.Value.Type == JTokenType.Null).ToList().ForEach(x => x.Value = 0);
            return contract;
        }

        /// <summary>
        /// A stored inspection's state change as the upload steps send it: State exactly as sent,
        /// the name and dates when sent.
        /// </summary>
        public InspectionDto SaveInspection(Session session, int? id, SaveInspectionCommand command)
        {
            var inspection = FindInspection(session, id);
            if (inspection == null || command == null)
            {
                return null;
            }

            inspection.State = command.State;
            inspection.Name = command.Name ?? inspection.Name;
            inspection.SubmittedDate = command.SubmittedDate ?? inspection.SubmittedDate;
            inspection.SyncedDate = command.SyncedDate ?? inspection.SyncedDate;
            inspection.Modified = DateTime.UtcNow;
            inspection.LastModifiedById = session.UserId;
            return Copy<InspectionDto>(inspection);
        }

        /// <summary>
        /// Removes a stored inspection of the caller's tenant with its media files.
        /// </summary>
        public CommandResultBase DeleteInspection(Session session, int? id)
        {
            var inspection = FindInspection(session, id);
            if (inspection == null)
            {
                return null;
            }

            Tenants.First(x => x.Id == session.TenantId).Inspections.Remove(inspection);
            AllQuestions(inspection).SelectMany(x => x.Media).ToList().ForEach(x => MediaFiles.Remove(x.AccessToken ?? ""));
            return new CommandResultBase();
        }

        /// <summary>
        /// Keeps an uploaded file for media item {id} of the caller's tenant, or, for an unknown
        /// Id, for a new item on the question questionId, under a new access token that names its
        /// download URL.
        /// </summary>
        public QuestionMediaDto SaveMedia(Session session, int? id, int? questionId, MediaType? mediaType, Upload upload, string baseUrl)
        {
            var questions = Tenants.First(x => x.Id == session.TenantId).Inspections.SelectMany(AllQuestions).ToList();
            var media = questions.SelectMany(x => x.Media).FirstOrDefault(x => id > 0 && x.Id == id);
            var question = media == null ? questions.FirstOrDefault(x => x.Id == questionId) : null;
            if (upload == null || (media == null && question == null))
            {
                return null;
            }

            if (media == null)
            {
                media = new QuestionMediaDto { Id = ++nextId, QuestionId = question.Id, ClientId = Guid.NewGuid(), Created = DateTime.UtcNow };
                question.Media.Add(media);
            }

            MediaFiles.Remove(media.AccessToken ?? "");
            media.AccessToken = Guid.NewGuid().ToString("N");
            media.MediaType = mediaType ?? media.MediaType;
            media.FilePath = MediaUrl(baseUrl, media.AccessToken);
            media.Modified = DateTime.UtcNow;
            MediaFiles[media.AccessToken] = upload;
            return media;
        }

        /// <summary>
        /// The file uploaded under an access token, or null.
        /// </summary>
        public Upload MediaFile(string token)
        {
            return token != null && MediaFiles.TryGetValue(token, out var file) ? file : null;
        }

        /// <summary>
        /// Keeps a device's info: user, tenant, app and OS versions, API address and device.
        /// </summary>
        public CommandResultBase KeepDiagnosticInfo(Session session, SendDiagnosticInfoCommand command)
        {
            var info = command?.DiagnosticInfo;
            return info == null ? null : Keep(session, "info", info.Username, JsonConvert.SerializeObject(info), null,
                $"app {info.AppVersion} on {info.OsVersion}, device {info.DeviceKey} ({info.FriendlyName}), tenant {info.TenantId}, API {info.ApiUrl}");
        }

        /// <summary>
        /// Keeps a device's rolling log, one entry a line.
        /// </summary>
        public CommandResultBase KeepDiagnosticLogs(Session session, SendDiagnosticLogsCommand command)
        {
            return command?.Log == null ? null : Keep(session, "log", command.UserEmail, command.Log, null, $"{command.Log.Split('\n').Length} lines");
        }

        /// <summary>
        /// Keeps a device's database; a file that is not a SQLite database is answered with an error.
        /// </summary>
        public CommandResultBase KeepDiagnosticDb(Session session, string userEmail, Upload upload)
        {
            var header = System.Text.Encoding.ASCII.GetBytes("SQLite format 3\0");
            if (upload == null || !upload.Bytes.Take(header.Length).SequenceEqual(header))
            {
                var refused = new CommandResultBase();
                refused.Errors.Add(new ValidationError("file", "The file is not a SQLite database.", upload?.FileName, null));
                return refused;
            }

            return Keep(session, "database", userEmail, upload.FileName, upload.Bytes, $"{upload.FileName}, {upload.Bytes.Length} bytes");
        }

        /// <summary>
        /// Global and the caller's tenant's announcements for the platform; with onlyActive, those
        /// between their start and expiration dates.
        /// </summary>
        public List<AnnouncementDto> ListAnnouncements(Session session, bool onlyActive, string platformName)
        {
            var now = DateTime.UtcNow;
            return Announcements
                .Where(x => (x.TenantId == null || x.TenantId == session.TenantId) && OnPlatform(x.Platforms.Select(p => p.Name), platformName))
                .Where(x => !onlyActive || (x.StartDate <= now && now < x.ExpirationDate))
                .ToList();
        }

        /// <summary>
        /// The platform's releases, newest first; with onlyActive, only the newest one.
        /// </summary>
        public List<UpdateDto> ListUpdates(bool onlyActive, string platformName)
        {
            var releases = Updates.Where(x => OnPlatform(new[] { x.Platform?.Name }, platformName)).OrderByDescending(x => x.Id);
            return (onlyActive ? releases.Take(1) : releases).ToList();
        }

        /// <summary>
        /// The full path of a logo file a tenant names, or null for any other name.
        /// </summary>
        public string LogoFile(string name)
        {
            var named = Tenants.Any(x => x.LogoFile == name || x.SmallLogoFile == name);
            return named ? Path.Combine(folder, "logos", name) : null;
        }

        private static T Copy<T>(object value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, Json), Json);
        }

        private static string MediaUrl(string baseUrl, string token)
        {
            return baseUrl + "api/media/" + token;
        }

        private static bool Answered(QuestionTreeDto question)
        {
            return question.IsNotApplicable || !string.IsNullOrEmpty(question.Answer) || question.Media.Any();
        }

        /// <summary>
        /// The answered questions, each with its answered dependent and additional ones; a question
        /// stays while any of those does.
        /// </summary>
        private static List<QuestionTreeDto> AnsweredOnly(List<QuestionTreeDto> questions)
        {
            foreach (var question in questions)
            {
                question.DependentQuestions = AnsweredOnly(question.DependentQuestions);
                question.AdditionalQuestions = AnsweredOnly(question.AdditionalQuestions);
            }

            return questions.Where(x => Answered(x) || x.DependentQuestions.Any() || x.AdditionalQuestions.Any()).ToList();
        }

        /// <summary>
        /// Every question of the tree: info, shared additional and category questions with their
        /// dependent and additional ones, at any depth.
        /// </summary>
        private static IEnumerable<QuestionTreeDto> AllQuestions(InspectionTreeDto tree)
        {
            return Nested(tree.Info.Concat(tree.AdditionalQuestions).Concat(tree.Categories.SelectMany(x => x.Questions)));
        }

        private static IEnumerable<QuestionTreeDto> Nested(IEnumerable<QuestionTreeDto> questions)
        {
            return questions.SelectMany(x => new[] { x }.Concat(Nested(x.DependentQuestions.Concat(x.AdditionalQuestions))));
        }

        /// <summary>
        /// The contract keeps the six stored values; the later states take the stage they belong
        /// to: submitted ones await their report, approved ones are synced, rejected ones and those
        /// in remediation go back to an inspector like a routed one, an undefined one is on a device.
        /// </summary>
        private static int ContractState(InspectionState state)
        {
            return (int)(state switch
            {
                InspectionState.Submitted or InspectionState.PendingSubmit or InspectionState.Synchronizing => InspectionState.AwaitingReport,
                InspectionState.Approved => InspectionState.Synced,
                InspectionState.Rejected or InspectionState.Remediation => InspectionState.EnRoute,
                InspectionState.Undefined => InspectionState.Device,
                _ => state
            });
        }

        private InspectionTreeDto FindInspection(Session session, int? id)
        {
            return Tenants.First(x => x.Id == session.TenantId).Inspections.FirstOrDefault(x => !x.IsDeleted && id > 0 && x.Id == id);
        }

        private User Target(Session session, int userId)
        {
            return Users.FirstOrDefault(x => x.Id == userId && x.IsActive && MembershipIn(x, session.TenantId) != null);
        }

        /// <summary>
        /// Records the route (from the caller to the target, now, with the note) and makes the
        /// target the assignee; null when the target is not an active user of the tenant.
        /// </summary>
        private InspectionTreeDto Route(Session session, InspectionTreeDto inspection, int toUserId, string note)
        {
            var target = Target(session, toUserId);
            if (target == null)
            {
                return null;
            }

            inspection.Routes.Add(new InspectionRouteDto { FromUser = Users.First(x => x.Id == session.UserId).Name, ToUser = target.Name, Date = DateTime.UtcNow, Note = note });
            inspection.HasRoutes = true;
            inspection.AssignedToUserId = target.Id;
            inspection.Modified = DateTime.UtcNow;
            Console.WriteLine($"Inspection {inspection.Id} routed from user {session.UserId} to user {target.Id}");
            return inspection;
        }

        private CommandResultBase Keep(Session session, string kind, string userEmail, string text, byte[] data, string summary)
        {
            Diagnostics.Add(new Diagnostic { Kind = kind, Received = DateTime.UtcNow, UserId = session.UserId, TenantId = session.TenantId, UserEmail = userEmail, Text = text, Data = data });
            Console.WriteLine($"Diagnostic {kind} from user {session.UserId} ({userEmail ?? "no email"}): {summary}");
            return new CommandResultBase();
        }

        private static bool OnPlatform(IEnumerable<string> platforms, string platformName)
        {
            return platformName == null || platforms.Any(x => string.Equals(x, platformName, StringComparison.OrdinalIgnoreCase));
        }

        private static bool InVault(InspectionDto inspection, int vault)
        {
            return inspection.PEVault_PEId == vault || inspection.PEVaults.Any(x => x.PEId == vault);
        }

        private static Membership MembershipIn(User user, int tenantId)
        {
            return user.Tenants.FirstOrDefault(x => x.TenantId == tenantId);
        }

        private static bool MayUse(Device device, User user)
        {
            return !device.LimitToSpecificUsers || device.UserIds.Contains(user.Id) || (device.IncludeGlobalUsers && user.CanLogInOnAllDevices);
        }

        private List<RoleDto> RolesOf(User user, int? tenantId)
        {
            var names = tenantId.HasValue ? MembershipIn(user, tenantId.Value)?.Roles ?? new List<string>() : new List<string>();
            return Roles.Where(x => names.Contains(x.Name)).ToList();
        }

        private List<string> PermissionNames(User user, int tenantId)
        {
            return RolesOf(user, tenantId).SelectMany(x => x.Permissions).Select(x => x.Name).Distinct().ToList();
        }

        /// <summary>
        /// The user as seen in one tenant (roles held there); with no tenant, no roles and no
        /// permissions. AvailableTenants is always every tenant the user belongs to.
        /// </summary>
        private T ToUser<T>(User user, int? tenantId) where T : UserDto, new()
        {
            var dto = new T
            {
                Id = user.Id,
                TenantId = tenantId ?? 0,
                IsActive = user.IsActive,
                Name = user.Name,
                EmailAddress = user.EmailAddress,
                CanLogInOnAllDevices = user.CanLogInOnAllDevices,
                Created = user.Created,
                Modified = user.Created,
                Roles = RolesOf(user, tenantId),
                AvailableTenants = user.Tenants.Select(m => Tenants.First(t => t.Id == m.TenantId)).Select(t => new TenantDto { Id = t.Id, Name = t.Name }).ToList()
            };
            if (dto is ApiUserDto apiUser)
            {
                apiUser.Permissions = tenantId.HasValue ? PermissionNames(user, tenantId.Value) : new List<string>();
            }

            return dto;
        }

        private DeviceDto ToDto(Device device)
        {
            var tenant = Tenants.First(x => x.Id == device.TenantId);
            return new DeviceDto
            {
                Id = device.Id,
                DeviceKey = device.DeviceKey,
                FriendlyName = device.FriendlyName,
                LimitToSpecificUsers = device.LimitToSpecificUsers,
                IncludeGlobalUsers = device.IncludeGlobalUsers,
                LimitToSpecificInspections = device.LimitToSpecificInspections,
                IncludeGlobalInspections = device.IncludeGlobalInspections,
                Users = Users.Where(x => device.UserIds.Contains(x.Id)).Select(x => ToUser<UserDto>(x, device.TenantId)).ToList(),
                Inspections = tenant.Templates.Where(x => device.InspectionIds.Contains(x.Id))
                    .Select(Copy<InspectionDto>).ToList()
            };
        }

        /// <summary>
        /// Gives the seed's missing lists their empty values (the app never expects null), and
        /// numbers the items the seed leaves without an Id.
        /// </summary>
        private void Fill()
        {
            var now = DateTime.UtcNow;
            foreach (var role in Roles)
            {
                role.Permissions ??= new List<PermissionDto>();
            }

            foreach (var user in Users)
            {
                user.Tenants ??= new List<Membership>();
                user.Tenants.ForEach(x => x.Roles ??= new List<string>());
                user.Created = user.Created == default ? now : user.Created;
            }

            foreach (var device in Devices)
            {
                device.UserIds ??= new List<int>();
                device.InspectionIds ??= new List<int>();
            }

            foreach (var tenant in Tenants)
            {
                tenant.Vaults ??= new List<PEVaultDto>();
                tenant.Templates ??= new List<InspectionTreeDto>();
                tenant.Inspections ??= new List<InspectionTreeDto>();
                foreach (var tree in tenant.Templates.Concat(tenant.Inspections))
                {
                    tree.Created = tree.Created == default ? now : tree.Created;
                    tree.Modified = tree.Modified == default ? tree.Created : tree.Modified;
                    Fill(tree);
                }
            }

            Announcements.ForEach(x => x.Platforms ??= new List<Spotter.Common.Platforms.PlatformDto>());
        }

        /// <summary>
        /// One tree, seeded or submitted: empty lists for missing ones, Ids for the categories,
        /// groups, questions, options and media without one, and a ClientId for groups and media.
        /// </summary>
        private void Fill(InspectionTreeDto tree)
        {
            tree.PEVaults ??= new List<PEVaultDto>();
            tree.Categories ??= new List<CategoryTreeDto>();
            tree.Info ??= new List<QuestionTreeDto>();
            tree.Routes ??= new List<InspectionRouteDto>();
            foreach (var category in tree.Categories)
            {
                category.Id = category.Id == 0 ? ++nextId : category.Id;
                category.Questions ??= new List<QuestionTreeDto>();
                category.QuestionGroups ??= new List<Spotter.Common.QuestionGroups.QuestionGroupDto>();
                category.QuestionGroups.ForEach(x => (x.Id, x.ClientId) = (x.Id == 0 ? ++nextId : x.Id, x.ClientId ?? Guid.NewGuid()));
                category.Questions.ForEach(x => Fill(x, tree.Id, category.Id));
            }

            tree.Info.Concat(tree.AdditionalQuestions).ToList().ForEach(x => Fill(x, tree.Id, null));
        }

        private void Fill(QuestionTreeDto question, int inspectionId, int? categoryId)
        {
            question.Id = question.Id == 0 ? ++nextId : question.Id;
            question.InspectionId = inspectionId;
            question.CategoryId = categoryId;
            question.DependentQuestions ??= new List<QuestionTreeDto>();
            question.AdditionalQuestions ??= new List<QuestionTreeDto>();
            question.Media ??= new List<QuestionMediaDto>();
            question.MultipleChoiceOptions ??= new List<MultipleChoiceOptionDto>();
            question.MultipleChoiceOptionsList ??= new List<MultipleChoiceOptionDto>();
            question.SliderFlags ??= new List<SliderFlagDto>();
            question.MultipleChoiceOptions.ForEach(x => x.Id = x.Id == 0 ? ++nextId : x.Id);
            question.Media.ForEach(x => (x.Id, x.QuestionId, x.ClientId) = (x.Id == 0 ? ++nextId : x.Id, question.Id, x.ClientId == Guid.Empty ? Guid.NewGuid() : x.ClientId));
            question.DependentQuestionCount = question.DependentQuestions.Count;
            question.AdditionalQuestionCount = question.AdditionalQuestions.Count;
            question.DependentQuestions.Concat(question.AdditionalQuestions).ToList().ForEach(x => Fill(x, inspectionId, categoryId));
        }
    }
}
