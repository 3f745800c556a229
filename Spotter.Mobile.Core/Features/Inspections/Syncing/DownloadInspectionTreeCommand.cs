/*
 * Wraps the InspectionSync that InspectionSyncManager passes to the mediator when downloading an
 * inspection tree.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.Inspections.Syncing
{
    public class DownloadInspectionTreeCommand : ICommand<Inspection>, ICommandInstance
    {
        public DownloadInspectionTreeCommand(InspectionSync inspectionSync)
        {
            InspectionSync = inspectionSync;
        }

        public InspectionSync InspectionSync { get; private set; }
    }
}
