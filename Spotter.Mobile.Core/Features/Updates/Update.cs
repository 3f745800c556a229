/*
 * Local database row for a server-published app update, keyed by Id. Version is compared as a
 * plain string.
 */
using Torvevik.Core.Common.Data;
using SQLite.Net.Attributes;

namespace Spotter.Mobile.Core.Features.Updates
{
    public class Update : IIdentifiable
    {
        [PrimaryKey]
        public int Id { get; set; }

        public bool ForceUpdate { get; set; }

        public string Version { get; set; }

        public string ReleaseNotes { get; set; }
    }
}
