/*
 * A query with no parameters, answered with the list of unexpired announcements.
 */
using System.Collections.Generic;
using Torvevik.Core.Common.Queries;

namespace Spotter.Mobile.Core.Features.Announcements
{
    public class GetAnnouncementsQuery : IQuery<List<Announcement>>
    {
    }
}
