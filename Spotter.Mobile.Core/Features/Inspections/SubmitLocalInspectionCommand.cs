/*
 * Command holding only an Inspection, which is set through its property because the constructor
 * takes no arguments.
 */
using Torvevik.Core.Common.Commands;
using Spotter.Common.Data.FormData;
using SQLite.Net.Attributes;

namespace Spotter.Mobile.Core.Features.Inspections
{
	public class SubmitLocalInspectionCommand : ICommand
	{

		public Inspection Inspection { get; set; }
	}
}
