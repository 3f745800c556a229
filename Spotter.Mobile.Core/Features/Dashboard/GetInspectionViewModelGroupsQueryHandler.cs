/*
 * Sorts view models into status sections. Each item gets one header, and items sharing a header
 * form a group ordered newest ModifiedDate first. Groups are then ordered by the fixed positions
 * set in the constructor. A header with no items produces no group.
 */
namespace Spotter.Mobile.Core.Features.Dashboard
{
    using System.Collections.Generic;
    using System.Linq;
    using Torvevik.Core.Common.Queries;
    using Spotter.Mobile.Core.Features.Components;
    using Spotter.Mobile.Core.Features.Inspections;

    public class GetInspectionViewModelGroupsQueryHandler : IQueryHandler<GetInspectionViewModelGroupsQuery, List<ListViewGroup<InspectionViewModel>>>
    {
        /// <summary>
        /// Every string GetHeader can return must be a key here; otherwise the OrderBy lookup
        /// throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, int> positions;

        public List<ListViewGroup<InspectionViewModel>> Execute(GetInspectionViewModelGroupsQuery request)
        {
            return 
                request.ViewModels
                .GroupBy(x => GetHeader(x))
                .Select(x => ToViewGroup(x))
                .OrderBy(x => this.positions[x.Header])
                .ToList();
        }

        /// <summary>
        /// The first matching test wins, so an item that is both routed and not submitted is shown
        /// as En Route, not In Progress.
        /// </summary>
        private static string GetHeader(InspectionViewModel viewModel)
        {
            // Statuses
            if (viewModel.Item.IsRouted)
            {
                return "En Route";
            }
            else if (viewModel.Item.IsRoutedToMe)
            {
                return "Routed to Me";
            }
            else if (!viewModel.Item.IsSubmitted)
            {
                return "In Progress";
            }
            else if (viewModel.Item.IsSubmitted && viewModel.Item.State != Common.Inspections.InspectionState.Completed && viewModel.Item.State != Common.Inspections.InspectionState.Remediation && viewModel.Item.State != Common.Inspections.InspectionState.PendingSubmit)
            {
                return "Submitted";
            }
            else
            {
                return "Synced";
            }
        }

        private static ListViewGroup<InspectionViewModel> ToViewGroup(IGrouping<string, InspectionViewModel> inspectionGroup)
        {
            return new ListViewGroup<InspectionViewModel>
            {
                Header = inspectionGroup.Key,
                Items = inspectionGroup.OrderByDescending(x => x.ModifiedDate).ToList()
            };
        }

        public GetInspectionViewModelGroupsQueryHandler()
        {
            this.positions = new Dictionary<string, int> { 
                { "En Route", 0 },
                { "Routed to Me", 1 }, 
                { "In Progress", 2 }, 
                { "Submitted", 3 }, 
                { "Synced", 4 } };
        }
    }
}
