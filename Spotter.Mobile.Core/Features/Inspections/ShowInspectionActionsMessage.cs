/*
 * Message carrying one InspectionViewModel to whoever receives it.
 */
namespace Spotter.Mobile.Core.Features.Inspections
{
	public class ShowInspectionActionsMessage
	{
		public ShowInspectionActionsMessage(InspectionViewModel viewModel)
		{
			ViewModel = viewModel;
		}

		public InspectionViewModel ViewModel { get; set; }
	}
}
