/*
 * Request for local dashboard inspections, filtered by a search term, the PEVault_PEId value and
 * an optional start and end date range.
 */
namespace Spotter.Mobile.Core.Features.Dashboard
{
    using System;
    using System.Collections.Generic;
    using Torvevik.Core.Common.Queries;
    using Spotter.Mobile.Core.Features.Inspections;

    public class GetDashboardLocalInspectionsQuery : IQuery<List<InspectionViewModel>>
    {
        public string SearchTerm { get; set; }

        public string PEVault_PEId { get; set; }

        public Tuple<DateTime?, DateTime?> DateRange { get; set; }
    }
}
