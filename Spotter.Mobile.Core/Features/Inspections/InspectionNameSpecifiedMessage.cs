/*
 * Message carrying an inspection name and a flag, false by default, marking a copy.
 */
namespace Spotter.Mobile.Core.Features.Inspections
{
	public class InspectionNameSpecifiedMessage
	{
		public InspectionNameSpecifiedMessage(string name, bool isCopy = false)
		{
			Name = name;
			IsCopy = isCopy;
		}
		public string Name { get; set; }
		public bool IsCopy { get; set; }
	}
}
