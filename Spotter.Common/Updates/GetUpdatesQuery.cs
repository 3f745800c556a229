/*
 * Query for a list of UpdateDto, with an optional Id, an active-only switch and a platform name.
 */
using System.Collections.Generic;
using Torvevik.Core.Common;
using Torvevik.Core.Common.Queries;

namespace Spotter.Common.Updates
{
    public class GetUpdatesQuery : IQuery<List<UpdateDto>>
    {
        public int? Id { get; set; }
        public bool GetOnlyActive { get; set; }
        public string PlatformName { get; set; }
    }
}
