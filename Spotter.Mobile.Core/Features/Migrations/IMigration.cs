/*
 * A migration step named by MigrationId, run asynchronously and reporting a bool result.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Spotter.Mobile.Core.Features.Migrations
{
    public interface IMigration
    {
        string MigrationId { get; }
        Task<bool> Migrate();
    }
}
