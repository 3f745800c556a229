/*
 * Replaces the local Announcement table with a given list. The handler deletes every existing row
 * first, then saves each supplied item, so the table ends up holding exactly the request's list.
 */
using System.Collections.Generic;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Data;

namespace Spotter.Mobile.Core.Features.Announcements
{
    public class SaveAnnouncementsCommand : ICommand
    {
        public List<Announcement> Announcements { get; set; }
    }

    public class SaveAnnouncementsCommandHandler : ICommandHandler<SaveAnnouncementsCommand>
    {
        private readonly IDbContext context;

        public SaveAnnouncementsCommandHandler(IDbContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Announcements must not be null; otherwise the second loop throws after the existing rows
        /// have already been deleted. An empty list leaves the table empty.
        /// </summary>
        public CommandResultBase Execute(SaveAnnouncementsCommand request)
        {
            var existingAnnouncements = this.context.Set<Announcement>();
            foreach (var item in existingAnnouncements)
            {
                this.context.Delete(item);
            }

            foreach (var item in request.Announcements)
            {
                this.context.Save(item);
            }

            return new CommandResultBase();
        }
    }
}
