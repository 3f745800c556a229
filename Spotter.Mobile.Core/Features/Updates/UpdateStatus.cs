/*
 * Result of ProcessUpdateCommandHandler; all defaults (false, false, null) mean no update was
 * found.
 */
namespace Spotter.Mobile.Core.Features.Updates
{
    public class UpdateStatus
    {
        public bool ForceUpdate { get; set; }

        public bool UpdateAvailable { get; set; }

        public Update Update { get; set; }
    }
}
