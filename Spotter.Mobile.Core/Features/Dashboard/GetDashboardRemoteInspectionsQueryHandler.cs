/*
 * Merges inspections fetched from the server into a caller-supplied list of local view models,
 * adding only those whose Id is not already present. When the app is offline, the list is returned
 * untouched. When online, the query string is built from the request's filters, the call is
 * blocked on with Wait, and the callback fills the same list instance that Execute returns. Each
 * remote DTO is mapped to an Inspection and given a fresh LocalId and a submitted flag derived
 * from its state.
 */
namespace Spotter.Mobile.Core.Features.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using AutoMapper;
    using Torvevik.Core.Common.Queries;
    using Torvevik.Core.Mobile.Common.Features.Caching;
    using Torvevik.Core.Mobile.Common.Network;
    using Spotter.Common.Inspections;
    using Spotter.Common.Questions;
    using Spotter.Mobile.Core.Features.Inspections;

    public class GetDashboardRemoteInspectionsQueryHandler : IQueryHandler<GetDashboardRemoteInspectionsQuery, List<InspectionViewModel>>
    {
        private readonly IApiService apiService;

        public GetDashboardRemoteInspectionsQueryHandler(IApiService apiService)
        {
            this.apiService = apiService;
        }

        /// <summary>
        /// Returns request.LocalViewModels itself, so the caller's list is changed in place when
        /// items are added. DateRange must be non-null, because both of its items are read.
        /// </summary>
        public List<InspectionViewModel> Execute(GetDashboardRemoteInspectionsQuery request)
        {
            if (App.IsOnline)
            {
                // Server results are capped at 50; dates use the current culture's default
                // DateTime formatting; the search term is URL-encoded.
                var endpoint =
                  string.Format(
                  "inspection?SearchTerm={0}&StartDate={1}&EndDate={2}&Take={3}&PEVault_PEId={4}",
                  WebUtility.UrlEncode(request.SearchTerm),
                  request.DateRange.Item1,
                  request.DateRange.Item2,
                  50,
                  request.PEVault_PEId);

                // The callback hands the server list to SyncInspections, which merges it into
                // request.LocalViewModels.
                this.apiService.Get<List<InspectionDto>>(
                    endpoint,
                    result => this.SyncInspections(request.LocalViewModels, result)).Wait();
            }

            return request.LocalViewModels;
        }

        /// <summary>
        /// Each server item is matched to local entries by Item.Id, and existing entries are never
        /// replaced, updated or removed. A duplicate Id later in the server list is also skipped,
        /// because its first copy has already been added.
        /// </summary>
        private void SyncInspections(List<InspectionViewModel> localViewModels, List<InspectionDto> syncedInspections)
        {
            foreach (var syncedInspection in syncedInspections)
            {
                var localInspection = localViewModels.FirstOrDefault(x => x.Item.Id == syncedInspection.Id);
                if (localInspection == null)
                {
                    localViewModels.Add(DtoToViewModel(syncedInspection));
                }
            }
        }

        /// <summary>
        /// SubmittedDate is used when it has a value; otherwise Modified is used. Either way it is
        /// converted to local time.
        /// </summary>
        private static InspectionViewModel MapToViewModel(Inspection inspection)
        {
            return new InspectionViewModel
            {
                Item = inspection,
                ModifiedDate = (inspection.SubmittedDate ?? inspection.Modified).ToLocalTime()
            };
        }

        private static InspectionViewModel DtoToViewModel(InspectionDto dto)
        {
            var viewModel = MapToViewModel(Mapper.Map<Inspection>(dto));
            // As the tree's contract map has it, only a routed (EnRoute) inspection is not submitted.
            viewModel.Item.IsSubmitted = dto.State != InspectionState.Routed;
            // A new GUID is made on every call, so the same remote inspection mapped in two
            // separate runs gets two different LocalIds.
            viewModel.Item.LocalId = Guid.NewGuid().ToString();
            // Unlike local rows, ModifiedDate here is Modified, not preferring SubmittedDate; it is
            // converted to local time as theirs is.
            viewModel.ModifiedDate = dto.Modified.ToLocalTime();
            return viewModel;
        }
    }
}
