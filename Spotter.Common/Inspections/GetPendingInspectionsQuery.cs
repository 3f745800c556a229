/*
 * A query for pending inspections by optional id, search term and vault id.
 */
using Spotter.Common.Filters;
using Torvevik.Core.Common.Queries;
using System.Collections.Generic;

namespace Spotter.Common.Inspections
{
    public class GetPendingInspectionsQuery :
        IQuery<List<InspectionDto>>
    {
        public GetPendingInspectionsQuery() { 
            Id = null;
            // SearchTerm starts as an empty string rather than null.
            SearchTerm = "";
            VaultId = null;
        }

        public int? Id { get; set; }
        public string SearchTerm {get;set;}
        public int? VaultId { get; set; }
    }
}
