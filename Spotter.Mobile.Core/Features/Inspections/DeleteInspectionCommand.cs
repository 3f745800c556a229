using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.Inspections
{
    /// <summary>
    /// Removes the inspection's stored row from the device.
    /// </summary>
    public class DeleteInspectionCommand : ICommand
    {
        public DeleteInspectionCommand(Inspection inspection)
        {
            Inspection = inspection;
        }

        public Inspection Inspection { get; set; }
    }
}
