/*
 * Command wrapping a single InspectionBlob for saving. The blob is passed on exactly as given,
 * with no checks.
 */
using Torvevik.Core.Common.Commands;
using Spotter.Mobile.Core.Features.TextResponses;

namespace Spotter.Mobile.Core.Features.Inspections
{
	public class SaveInspectionBlobCommand : ICommand
	{
		public SaveInspectionBlobCommand(InspectionBlob inspectionBlob)
		{
			InspectionBlob = inspectionBlob;
		}
		public InspectionBlob InspectionBlob { get; set; }
	}
}
