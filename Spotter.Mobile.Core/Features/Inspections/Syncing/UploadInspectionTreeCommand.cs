/*
 * Command carrying the InspectionSync whose inspection tree is to be uploaded, given at
 * construction and settable afterwards.
 */
using Torvevik.Core.Common.Commands;
using Spotter.Common.Constants;
using Spotter.Common.Inspections;

namespace Spotter.Mobile.Core.Features.Inspections.Syncing {
    public class UploadInspectionTreeCommand: ICommand {
        public UploadInspectionTreeCommand(InspectionSync inspectionSync) {
            InspectionSync = inspectionSync;
        }

        public InspectionSync InspectionSync { get; set; }
    }
}
