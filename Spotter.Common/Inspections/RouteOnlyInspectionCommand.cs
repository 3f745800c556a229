/*
 * A command that routes an existing inspection, by id, to another user with a note, and returns
 * the tree.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;
using Spotter.Common.InspectionTree;

namespace Spotter.Common.Inspections
{
    public class RouteOnlyInspectionCommand : ICommand<InspectionTreeDto>
    {
        public int InspectionId { get; set; }
        public int ToUserId { get; set; }
        public string Note { get; set; }
    }
}
