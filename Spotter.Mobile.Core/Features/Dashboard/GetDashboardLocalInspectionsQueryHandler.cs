/*
 * Filters the locally stored inspections for the dashboard and wraps each match in a view model.
 * Execute loads every inspection through the injected GetInspectionsQuery handler. It keeps those
 * whose name contains the search term without regard to case, whose PEVault_PEId string equals the
 * request's, and whose effective date (SubmittedDate, else Modified) falls in the date range;
 * MapToViewModel then builds each row.
 */
namespace Spotter.Mobile.Core.Features.Dashboard
{
    using System.Collections.Generic;
    using System.Linq;
    using Torvevik.Core.Common.Queries;
    using Spotter.Mobile.Core.Features.Inspections;

    public class GetDashboardLocalInspectionsQueryHandler : IQueryHandler<GetDashboardLocalInspectionsQuery, List<InspectionViewModel>>
    {
        private readonly IQueryHandler<GetInspectionsQuery, List<Inspection>> getInspectionsQueryHandler;

        public GetDashboardLocalInspectionsQueryHandler(IQueryHandler<GetInspectionsQuery, List<Inspection>> getInspectionsQueryHandler)
        {
            this.getInspectionsQueryHandler = getInspectionsQueryHandler;
        }

        /// <summary>
        /// Owner match is exact string equality, so a null PEVault_PEId matches nothing. Date
        /// bounds use whole days: the end date includes its entire day.
        /// </summary>
        public List<InspectionViewModel> Execute(GetDashboardLocalInspectionsQuery request)
        {
            // Both bounds are cut to midnight first, so a start of 10:30 on the 3rd still admits
            // rows from 08:00 that day.
            return
                this.getInspectionsQueryHandler.Execute(new GetInspectionsQuery())
                .Where(x => 
                    string.IsNullOrEmpty(request.SearchTerm) 
                    || x.Name.ToLower().Contains(request.SearchTerm.ToLower()))
                .Where(x => x.PEVault_PEId.ToString() == request.PEVault_PEId)
                .Where(x => !request.DateRange.Item1.HasValue || x.SubmittedDate.GetValueOrDefault(x.Modified) >= request.DateRange.Item1.Value.Date )
                .Where(x => !request.DateRange.Item2.HasValue || x.SubmittedDate.GetValueOrDefault(x.Modified) < request.DateRange.Item2.Value.Date.AddDays(1))
                .Select(MapToViewModel)
                .ToList();
        }

        private static InspectionViewModel MapToViewModel(Inspection inspection)
        {
            // ModifiedDate prefers SubmittedDate, so the grouping handler orders submitted local
            // rows by submission time.
            return new InspectionViewModel
            {
                Item = inspection,
                ModifiedDate = (inspection.SubmittedDate ?? inspection.Modified).ToLocalTime()
            };
        }
    }
}
