/*
 * Command to switch to the tenant with the given TenantId, answered with a TenantDto.
 */
using Torvevik.Core.Common;
using Torvevik.Core.Common.Authentication;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Storage;

namespace Spotter.Common.Tenants
{
    public class ChangeTenantCommand : ICommand<TenantDto> 
    {
        public int TenantId { get; set; }
    }
}
