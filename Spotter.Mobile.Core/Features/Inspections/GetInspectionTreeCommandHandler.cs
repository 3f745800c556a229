/*
 * Fetches inspection templates from the API using a path built from the device key and PE id. The
 * call blocks until the fetch finishes, and the result arrives through a callback. Templates
 * without categories, or without any questions, are dropped. If the callback never runs, an empty
 * list is returned.
 */
using Torvevik.Core.Common.Commands;
using System.Collections.Generic;
using Spotter.Mobile.Core.Extensions;
using System.Linq;
using Torvevik.Core.Common.Queries;
using Spotter.Common.InspectionTree;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.Features.Caching;

namespace Spotter.Mobile.Core.Features.Inspections
{
	public class GetInspectionTreeCommandHandler : ICommandHandler<InspectionTreeCommand, List<InspectionTreeDto>>
	{
		private readonly IApiService apiService;
		public GetInspectionTreeCommandHandler(IApiService apiService)
		{
			this.apiService = apiService;
		}

		public CommandResultBase<List<InspectionTreeDto>> Execute(InspectionTreeCommand request)
		{
			var templates = new List<InspectionTreeDto>();

			var apiPath = string.Format
			(
				"template/tree?deviceKey={0}&PEVault_PEId={1}",
				request.DeviceKey,
				request.PEVault_PEId
			);

			// With auto sync on, a cached copy can be used when the network fails. Otherwise only
			// a network response counts.
			if (request.AutoSyncEnabled)
			{
				apiService.Get<List<InspectionTreeDto>>(apiPath, result => templates = result, CacheRetrievalOption.NetworkThenCache).Wait();
			}
			else
			{
				apiService.Get<List<InspectionTreeDto>>(apiPath, result => templates = result, CacheRetrievalOption.NetworkOnly).Wait();
			}



			// A template passes only if at least one of its categories holds at least one
			// question.
			return templates
				.Where(x => x.Categories.Any() && x.Categories.SelectMany(z => z.Questions).Any())
				.ToList()
				.AsResult();
		}
	}
}
