/*
 * Two message types with the same shape, each holding only the Inspection passed to its
 * constructor. One is named for a PDF, the other for opening the inspection.
 */
namespace Spotter.Mobile.Core.Features.Dashboard
{
    using Spotter.Common.Questions;
    using Spotter.Mobile.Core.Features.Inspections;

    public class OpenInspectionPdfMessage
    {
        public OpenInspectionPdfMessage(Inspection inspection)
        {
            this.Inspection = inspection;
        }

        public Inspection Inspection { get; set; }
    }

    public class OpenInspectionMessage
    {
        public OpenInspectionMessage(Inspection inspection)
        {
            this.Inspection = inspection;
        }

        public Inspection Inspection { get; set; }
    }
}
