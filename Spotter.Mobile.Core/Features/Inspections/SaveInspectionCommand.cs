/*
 * Command carrying an inspection to store. SetModified defaults to true and controls whether the
 * handler below refreshes the Modified time of a record that already exists.
 */
using Torvevik.Core.Common.Commands;
using Spotter.Common.Data.FormData;
using Spotter.Mobile.Core.Features.TextResponses;

namespace Spotter.Mobile.Core.Features.Inspections
{
	public class SaveInspectionCommand : ICommand
	{
		public SaveInspectionCommand(Inspection inspection, bool setModified = true)
		{
			Inspection = inspection;
			SetModified = setModified;
		}
		public Inspection Inspection { get; set; }
		public bool SetModified { get; set; }
	}
}
