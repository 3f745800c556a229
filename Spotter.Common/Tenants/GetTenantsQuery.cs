/*
 * Query for a list of TenantDto, with an optional Id filter.
 */
using System.Collections.Generic;
using Torvevik.Core.Common.Queries;

namespace Spotter.Common.Tenants
{
    public class GetTenantsQuery : IQuery<List<TenantDto>>
    {
        public int? Id { get; set; }
    }
}
