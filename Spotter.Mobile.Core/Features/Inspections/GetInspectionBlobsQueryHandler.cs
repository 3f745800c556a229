/*
 * Reads stored inspection rows from the database context: Execute starts from the whole
 * InspectionBlob set, adds a match on InspectionId only when the request carries one, then
 * materialises the result.
 */
using System.Collections.Generic;
using System.Linq;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Data;

namespace Spotter.Mobile.Core.Features.Inspections
{
	public class GetInspectionBlobsQueryHandler : IQueryHandler<GetInspectionBlobsQuery, List<InspectionBlob>>
	{
		private readonly Torvevik.Core.Mobile.Common.Data.IDbContext context;
		public GetInspectionBlobsQueryHandler(IDbContext context)
		{
			this.context = context;
		}
		/// <summary>
		/// Without an id, rows for every user and inspection are returned.
		/// </summary>
		public List<InspectionBlob> Execute(GetInspectionBlobsQuery request)
		{
			IQueryable<InspectionBlob> query = context.Set<InspectionBlob>();
			if (!string.IsNullOrEmpty(request.InspectionId))
			{
				query = query.Where(x => x.InspectionId == request.InspectionId);
			}
			// Nothing is read before ToList; the Where above only composes the query.
			return query.ToList();
		}
	}
}
