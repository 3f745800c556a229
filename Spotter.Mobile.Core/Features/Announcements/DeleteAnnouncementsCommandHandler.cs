/*
 * Clears the whole local Announcement table by deleting each row one at a time.
 * GetAnnouncementsQueryHandler runs it when the server returns no announcements.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Data;

namespace Spotter.Mobile.Core.Features.Announcements
{
    public class DeleteAnnouncementsCommandHandler : ICommandHandler<DeleteAnnouncementCommand>
    {
        private readonly IDbContext context;

        public DeleteAnnouncementsCommandHandler(IDbContext context)
        {
            this.context = context;
        }

        public CommandResultBase Execute(DeleteAnnouncementCommand request)
        {
            // No filter is applied, so every row is deleted, whatever its TenantId or
            // ExpirationDate.
            var existingAnnouncements = this.context.Set<Announcement>();
            foreach (var item in existingAnnouncements)
            {
                this.context.Delete(item);
            }

            return new CommandResultBase();
        }
    }
}
