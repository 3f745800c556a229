/*
 * A query object whose handler returns an int; it carries a single IsManualSync flag.
 */
using Torvevik.Core.Common.Queries;

namespace Spotter.Mobile.Core.Features.Inspections.Syncing
{
    public class GetNeedsSyncCountQuery : IQuery<int>
    {
        public bool IsManualSync { get; set; }
    }
}
