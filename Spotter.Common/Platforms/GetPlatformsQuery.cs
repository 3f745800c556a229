/*
 * A query for platforms, narrowed to one when Id is set.
 */
using Torvevik.Core.Common.Queries;
using Spotter.Common.Filters;
using System.Collections.Generic;

namespace Spotter.Common.Platforms
{
    public class GetPlatformsQuery :
        IQuery<List<PlatformDto>>
    {
        public int? Id { get; set; }
    }
}
