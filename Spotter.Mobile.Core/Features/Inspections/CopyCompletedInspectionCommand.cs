/*
 * Carries the inspection to duplicate and the name for its copy into
 * CopyCompletedInspectionCommandHandler, which returns the new Inspection.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.Inspections
{
    public class CopyCompletedInspectionCommand : ICommand<Inspection>, ICommandInstance
    {
        public CopyCompletedInspectionCommand(Inspection inspection, string newName)
        {
            this.InspectionToCopy = inspection;
            this.NewName = newName;
        }

        public Inspection InspectionToCopy { get; set; }

        public string NewName { get; set; }
    }
}
