/*
 * Command to create or update an announcement, answered with an AnnouncementDto; platforms go in
 * as ids here but come back as full PlatformDto entries.
 */
using Torvevik.Core.Common.Commands;
using System;
using System.Collections.Generic;

namespace Spotter.Common.Announcements
{
    public class SaveAnnouncementCommand : ICommand<AnnouncementDto>
    {
        // Only required for update.
        public int? Id { get; set; }

        public int? TenantId { get; set; }
        public string Text { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        /// <summary>
        /// PlatformIds has no initializer, so it stays null unless the sender sets it.
        /// </summary>
        public List<int> PlatformIds { get; set; }
    }
}
