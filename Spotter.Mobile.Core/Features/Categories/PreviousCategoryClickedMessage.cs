/*
 * Carries no data; sending an instance of this type is the entire signal.
 */
namespace Spotter.Mobile.Core.Features.Categories
{
	public class PreviousCategoryClickedMessage
	{
		public PreviousCategoryClickedMessage()
		{
		}
	}
}
