using Torvevik.Core.Common.Queries;

namespace Spotter.Mobile.Core.Features.Inspections
{
    /// <summary>
    /// Asks for the progress of the given inspection.
    /// </summary>
    public class GetInspectionStatusQuery : IQuery<InspectionStatus>
    {
        public GetInspectionStatusQuery()
        {
        }

        public GetInspectionStatusQuery(Inspection inspection)
        {
            Inspection = inspection;
        }

        public Inspection Inspection { get; set; }
    }
}
