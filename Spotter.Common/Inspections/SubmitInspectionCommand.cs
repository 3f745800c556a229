/*
 * The plain submit command, adding nothing to its base class.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;
using Spotter.Common.InspectionTree;

namespace Spotter.Common.Inspections
{
    public class SubmitInspectionCommand : BaseSubmitInspectionCommand, ICommand<InspectionTreeDto>
    {
    }
}
