/*
 * Submits an inspection to the server. From the Post callback, it then records a route using the
 * id the server returns, along with the command's target user and note.
 */
namespace Spotter.Mobile.Core.Features.Routing
{
    using AutoMapper;
    using Torvevik.Core.Common.Commands;
    using Torvevik.Core.Mobile.Common.Features.Caching;
    using Torvevik.Core.Mobile.Common.Network;
    using Spotter.Common.InspectionTree;
    using Spotter.Common.Inspections;
    using Spotter.Common.Questions;
    using Spotter.Mobile.Core.Features.Inspections;

    public partial class RouteInspectionCommandHandler : ICommandHandler<RouteInspectionCommand>
    {
        private readonly IApiService apiService;
        private Inspection inspection;

        public RouteInspectionCommandHandler(IApiService apiService)
        {
            this.apiService = apiService;
        }

        public CommandResultBase Execute(RouteInspectionCommand request)
        {
            this.inspection = request.Inspection;

            // Mark for submit
            request.Inspection.State = InspectionState.Submitted;

            var inspectionTreeDtoRequest = Mapper.Map<InspectionTreeDto>(this.inspection);
            inspectionTreeDtoRequest.State = InspectionState.Submitted;

            // submit the inspection
            this.apiService.Post<InspectionTreeDto>(
                "inspection/submit",
                inspectionTreeDtoRequest,
                dto => this.AddInspectionRoute(dto.Id, request.ToUserId, request.Note));

            return new CommandResultBase();
        }
    }
}
