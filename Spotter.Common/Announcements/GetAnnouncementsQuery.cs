/*
 * Query answered with a list of AnnouncementDto; Id is nullable so it can be left unset, while
 * GetOnlyActive defaults to false.
 */
using Torvevik.Core.Common.Queries;
using System.Collections.Generic;

namespace Spotter.Common.Announcements
{
    public class GetAnnouncementsQuery : IQuery<List<AnnouncementDto>>
    {
        public int? Id { get; set; }
        public string PlatformName { get; set; }
        public bool GetOnlyActive { get; set; }
    }
}
