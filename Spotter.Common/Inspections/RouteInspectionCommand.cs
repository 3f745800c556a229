/*
 * A submit command that also routes the inspection to another user with a note. The RouteOnly flag
 * comes with it.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;
using Spotter.Common.InspectionTree;

namespace Spotter.Common.Inspections
{
    public class RouteInspectionCommand : BaseSubmitInspectionCommand
    {
        public int ToUserId { get; set; }
        public string Note { get; set; }
        public bool RouteOnly { get; set; }
    }
}
