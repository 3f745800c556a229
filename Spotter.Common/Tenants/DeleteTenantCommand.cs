/*
 * Command naming, by Id, a tenant to delete; it declares no result type.
 */
using Torvevik.Core.Common;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Tracking;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Tenants
{
    public class DeleteTenantCommand : ICommand
    {
        public int Id { get; set; }
    }
}
