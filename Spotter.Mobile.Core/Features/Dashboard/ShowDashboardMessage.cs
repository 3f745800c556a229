/*
 * Message with no data; only its type carries meaning.
 */
namespace Spotter.Mobile.Core.Features.Dashboard
{
    public class ShowDashboardMessage
    {
    }
}
