/*
 * Command naming, by Id, a user to delete, with no result.
 */
using Torvevik.Core.Common;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Tracking;

namespace Spotter.Common.Users
{
    public class DeleteUserCommand : ICommand
    {
        public int Id { get; set; }
    }
}
