/*
 * Command wrapping the Update to be written to the local database.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.Updates
{
    public class SaveUpdateCommand : ICommand<Update>
    {
        public Update Update { get; set; }
    }
}
