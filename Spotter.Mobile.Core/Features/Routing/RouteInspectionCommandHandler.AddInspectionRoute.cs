namespace Spotter.Mobile.Core.Features.Routing
{
    using Spotter.Common.InspectionTree;
    using Spotter.Common.Inspections;

    public partial class RouteInspectionCommandHandler
    {
        /// <summary>
        /// Routes the submitted copy by its server id; once the server answers, the held inspection
        /// is marked Routed.
        /// </summary>
        private void AddInspectionRoute(int inspectionId, int toUserId, string note)
        {
            this.apiService.Post<InspectionTreeDto>(
                "inspection/routeonly",
                new RouteOnlyInspectionCommand { InspectionId = inspectionId, ToUserId = toUserId, Note = note },
                dto => this.inspection.State = InspectionState.Routed);
        }
    }
}
