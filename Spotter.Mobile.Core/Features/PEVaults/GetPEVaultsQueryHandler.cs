/*
 * Builds a vault query URL from optional filters and fetches the matching vaults from the API,
 * blocking until the call completes. When the app is offline no request is made and an empty list
 * is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Mobile.Common.Network;
using SQLite.Net;
using Spotter.Common.PEVaults;

namespace Spotter.Mobile.Core.Features.PEVaults
{
    public class GetPEVaultsQuery : IQuery<List<PEVaultDto>>
    {
        public int? Id { get; set; }
        public int? PEId { get; set; }
        public bool RestrictByInspections{ get; set; }
    }

    public class GetPEVaultsQueryHandler : IQueryHandler<GetPEVaultsQuery, List<PEVaultDto>>
    {
        private readonly IApiService apiService;
        public GetPEVaultsQueryHandler(IApiService apiService)
        {
            this.apiService = apiService;
        }

        public List<PEVaultDto> Execute(GetPEVaultsQuery request)
        {
            var vaults = new List<PEVaultDto>();

            if (App.IsOnline)
            {
                // A bool is written as "True" or "False". For example, RestrictByInspections
                // false, Id 5 and PEId null give "pevault?RestrictByInspections=False&Id=5".
                var url = "pevault?RestrictByInspections=" + request.RestrictByInspections;
                if (request.Id.HasValue) url += "&Id=" + request.Id;
                if (request.PEId.HasValue) url += "&PEId=" + request.PEId;
                // Wait blocks the calling thread until the request finishes. vaults is replaced
                // only if the callback runs, otherwise it stays empty.
                apiService.Get<List<PEVaultDto>>(url, result => { vaults = result; }, CacheRetrievalOption.GetNetworkElseGetStore).Wait();
            }
            // ToList returns a new list rather than the instance assigned by the callback.
            return vaults.ToList();
        }
    }
}
