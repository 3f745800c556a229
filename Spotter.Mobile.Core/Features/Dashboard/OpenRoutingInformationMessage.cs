/*
 * Message that holds only the Inspection given to its constructor, named for opening that
 * inspection's routing information.
 */
namespace Spotter.Mobile.Core.Features.Dashboard
{
    using Torvevik.Core.Mobile.Common.Messaging;
    using Spotter.Common.Questions;
    using Spotter.Mobile.Core.Features.Inspections;

    public class OpenRoutingInformationMessage
    {
        public OpenRoutingInformationMessage(Inspection inspection)
        {
            this.Inspection = inspection;
        }

        public Inspection Inspection { get; set; }
    }
}
