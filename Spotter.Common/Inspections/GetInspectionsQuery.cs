/*
 * A query that returns inspections, filtered by id, template state, search term, date range and
 * vault, and paged with Skip and Take.
 */
using Spotter.Common.Filters;
using Torvevik.Core.Common.Queries;
using System;
using System.Collections.Generic;

namespace Spotter.Common.Inspections
{
    public class GetInspectionsQuery :
        IQuery<List<InspectionDto>>
    {
        public int? Id { get; set; }
        public bool IsTemplate { get; set; }
        public bool IncludeInactiveTemplates { get; set; }
        public string SearchTerm { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? PEVault_PEId { get; set; }

        /// <summary>
        /// Take is nullable so it can be left unset, while Skip defaults to 0.
        /// </summary>
        public int? Take { get; set; }
        public int Skip { get; set; }
        public string PEAPI_Key { get; set; }
    }
}
