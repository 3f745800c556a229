/*
 * Request to arrange the given inspection view models into ordered, headed list groups for
 * display.
 */
namespace Spotter.Mobile.Core.Features.Dashboard
{
    using System.Collections.Generic;
    using Torvevik.Core.Common.Queries;
    using Spotter.Mobile.Core.Features.Components;
    using Spotter.Mobile.Core.Features.Inspections;

    public class GetInspectionViewModelGroupsQuery : IQuery<List<ListViewGroup<InspectionViewModel>>>
    {
        public List<InspectionViewModel> ViewModels { get; set; }
    }
}
