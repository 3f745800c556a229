/*
 * Local database row for an announcement, keyed by Id; GetAnnouncementsQueryHandler hides rows
 * whose ExpirationDate is not after the current UTC time.
 */
using System;
using Torvevik.Core.Common.Data;
using SQLite.Net.Attributes;

namespace Spotter.Mobile.Core.Features.Announcements
{
    public class Announcement : IIdentifiable
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int? TenantId { get; set; }

        public string Text { get; set; }
        
        /// <summary>
        /// Compared against DateTime.UtcNow when announcements are read, so it is expected to be in
        /// UTC.
        /// </summary>
        public DateTime ExpirationDate { get; set; }
    }
}
