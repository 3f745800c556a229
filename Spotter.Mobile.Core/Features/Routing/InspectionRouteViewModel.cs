/*
 * Plain data for one routing entry: sender, recipient, a preformatted date string, a note and a
 * selection flag.
 */
namespace Spotter.Mobile.Core.Features.Routing
{
    public class InspectionRouteViewModel
    {
        public string FromUser { get; set; }

        public string ToUser { get; set; }

        public string Date { get; set; }

        public string Note { get; set; }

        public bool IsSelected { get; set; }
    }
}
