/*
 * Message carrying no data; only its type tells the receiver anything.
 */
namespace Spotter.Mobile.Core.Features.Inspections
{
	public class InspectionNameChangedMessage
	{
		public InspectionNameChangedMessage()
		{
		}
	}
}
