/*
 * Batch command holding several SaveUserCommand entries, answered with a list of UserDto.
 */
using System.Collections.Generic;
using Torvevik.Core.Common;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Tracking;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Users
{
    public class SaveUsersCommand : ICommand<List<UserDto>>
    {
        public List<SaveUserCommand> Users { get; set; }
    }
}
