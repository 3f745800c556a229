/*
 * Returns the inspections stored on this device for the signed-in user, by reading InspectionBlob
 * rows filtered on App.UserId.
 */
using System.Collections.Generic;
using System.Linq;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Data;

namespace Spotter.Mobile.Core.Features.Inspections
{
    public class GetInspectionsQueryHandler : IQueryHandler<GetInspectionsQuery, List<Inspection>>
    {
        private readonly IDbContext context;

        public GetInspectionsQueryHandler(IDbContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Rows stored under App.UserId, each read back from its JSON.
        /// </summary>
        public List<Inspection> Execute(GetInspectionsQuery request)
        {
            var userId = App.UserId;
            // The first ToList runs the UserId filter in the store; Inspection is then read from
            // each loaded row in memory. UserId 0 after Logout matches only rows stored with 0.
            return context.Set<InspectionBlob>().Where(x => x.UserId == userId).ToList().Select(x => x.Inspection).ToList();
        }
    }
}
