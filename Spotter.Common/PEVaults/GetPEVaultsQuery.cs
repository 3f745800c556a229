/*
 * A query for vaults by id or PE id, with an option to restrict them by inspections.
 */
using Torvevik.Core.Common.Queries;
using Spotter.Common.Filters;
using System.Collections.Generic;

namespace Spotter.Common.PEVaults
{
    public class GetPEVaultsQuery :
        IQuery<List<PEVaultDto>>
    {
        public int? Id { get; set; }
        public int? PEId { get; set; }

        public bool RestrictByInspections { get; set; }
    }
}
