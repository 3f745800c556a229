/*
 * Query with no parameters, answered with a TenantConfigurationDto.
 */
using Torvevik.Core.Common;
using Torvevik.Core.Common.Authentication;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Common.Storage;

namespace Spotter.Common.Tenants
{
    public class GetTenantConfigurationQuery : IQuery<TenantConfigurationDto>
    {
    }
}
