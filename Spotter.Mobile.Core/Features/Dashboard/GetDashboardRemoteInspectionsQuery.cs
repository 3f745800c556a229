/*
 * Request for server inspections. It carries the same filters as the local query plus
 * LocalViewModels, the list that its handler adds server results into and returns.
 */
namespace Spotter.Mobile.Core.Features.Dashboard
{
    using System;
    using System.Collections.Generic;
    using Torvevik.Core.Common.Queries;
    using Spotter.Mobile.Core.Features.Components;
    using Spotter.Mobile.Core.Features.Inspections;

    public class GetDashboardRemoteInspectionsQuery : IQuery<List<InspectionViewModel>>
    {
        public List<InspectionViewModel> LocalViewModels { get; set; }

        public string SearchTerm { get; set; }

        public string PEVault_PEId { get; set; }

        public Tuple<DateTime?, DateTime?> DateRange { get; set; }
    }
}
