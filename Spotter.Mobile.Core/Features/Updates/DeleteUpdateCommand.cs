/*
 * Command identifying, by Id, one Update row to delete from the local database.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.Updates
{
    public class DeleteUpdateCommand : ICommand
    {
        public int Id { get; set; }
    }
}
