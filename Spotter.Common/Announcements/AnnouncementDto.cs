/*
 * Carries one announcement's data; the constructor starts Platforms as an empty list, so a new
 * instance can take platforms without a null check.
 */
using Spotter.Common.Platforms;
using System;
using System.Collections.Generic;

namespace Spotter.Common.Announcements
{
    public class AnnouncementDto
    {
        public AnnouncementDto()
        {
            this.Platforms = new List<PlatformDto>();
        }

        public int Id { get; set; }
        /// <summary>
        /// TenantId is nullable, so an announcement can carry no tenant.
        /// </summary>
        public int? TenantId { get; set; }
        public string Text { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public List<PlatformDto> Platforms { get; set; }
    }
}
