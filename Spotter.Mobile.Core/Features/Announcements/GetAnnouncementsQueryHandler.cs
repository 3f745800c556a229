/*
 * Returns current announcements and keeps the local Announcement table in step with the server.
 * When online, it fetches active announcements for this platform and blocks until the call ends.
 * It then replaces the local table with them through the save handler, or empties it through the
 * delete handler when none came back. When offline, it reads the local table. In both cases it
 * drops expired entries before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Data;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Mobile.Common.Network;
using Spotter.Common.Announcements;

namespace Spotter.Mobile.Core.Features.Announcements
{
    public class GetAnnouncementsQueryHandler : IQueryHandler<GetAnnouncementsQuery, List<Announcement>>
    {
        private readonly IDbContext context;
        private readonly IApiService apiService;
        private readonly ICommandHandler<SaveAnnouncementsCommand> saveAnnouncementCommandHandler;
        private readonly ICommandHandler<DeleteAnnouncementCommand> deleteAnnouncementCommandHandler;

        public GetAnnouncementsQueryHandler(
            IDbContext context, 
            IApiService apiService, 
            ICommandHandler<SaveAnnouncementsCommand> saveAnnouncementCommandHandler,
            ICommandHandler<DeleteAnnouncementCommand> deleteAnnouncementCommandHandler)
        {
            this.context = context;
            this.deleteAnnouncementCommandHandler = deleteAnnouncementCommandHandler;
            this.saveAnnouncementCommandHandler = saveAnnouncementCommandHandler;
            this.apiService = apiService;
        }

        public List<Announcement> Execute(GetAnnouncementsQuery request)
        {
            // Starts as an empty list, so the final filter still works if the API callback never
            // assigns a value.
            List<Announcement> announcements = new List<Announcement>();

            if (App.IsOnline)
            {
                // Wait blocks the calling thread until the request completes, so the save or
                // delete below sees the mapped result.
                this.apiService.Get<List<AnnouncementDto>>(string.Format("announcement?GetOnlyActive=true&PlatformName={0}", App.Platform), result =>
                {
                    announcements = Mapper.Map<List<Announcement>>(result);
                }).Wait();

                // The null check covers a mapping that yields null. An empty or missing response
                // is treated as "no announcements" and clears local storage.
                if (announcements != null && announcements.Any())
                {
                    // Replaces every stored row with the fetched list, so later offline reads see
                    // exactly this set.
                    this.saveAnnouncementCommandHandler.Execute(new SaveAnnouncementsCommand { Announcements = announcements});
                }
                else
                {
                    this.deleteAnnouncementCommandHandler.Execute(new DeleteAnnouncementCommand());
                }
            }
            else
            {
                // Offline, the cached rows are returned and may include expired ones; the filter
                // below removes them.
                announcements = this.context.Set<Announcement>().ToList();
            }

            // The comparison is strict: an announcement whose ExpirationDate equals the current
            // UTC instant is excluded. Expired rows stay in the database and are only filtered out
            // here.
            return announcements.Where(x => x.ExpirationDate > DateTime.UtcNow).ToList();
        }
    }
}
