/*
 * A base class for commands that submit a single inspection tree with a key and return the
 * resulting tree.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;
using Spotter.Common.InspectionTree;

namespace Spotter.Common.Inspections
{
    public class BaseSubmitInspectionCommand : ICommand<InspectionTreeDto>
    {
        public InspectionTreeDto Inspection { get; set; }
        public string PEAPI_Key { get; set; }

    }
}
