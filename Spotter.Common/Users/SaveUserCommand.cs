/*
 * Command to save a user, answered with a UserDto. It carries name, email address, active and
 * all-devices switches, the role ids to assign and whether to send an activation email. It also
 * implements IPasswordCommand through its Password and ConfirmPassword pair.
 */
using System.Collections.Generic;
using Torvevik.Core.Common;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Tracking;
using Torvevik.Core.Common.Validation;
using Torvevik.Core.Common.ValueObjects;
using Spotter.Common.Authentication;

namespace Spotter.Common.Users
{
    public class SaveUserCommand  : ICommand<UserDto>, IPasswordCommand
    {
        /// <summary>
        /// Id is nullable, so a command can be built with no id at all.
        /// </summary>
        public int? Id { get; set; }

        public string Name { get; set; }

        public string EmailAddress { get; set; }

        public string Password { get; set; }

        public string ConfirmPassword { get; set; }

        public bool IsActive { get; set; }
        public bool CanLogInOnAllDevices { get; set; }

        #region Members

        public List<int> RoleIds { get; set; }

        public bool SendActivationEmail { get; set; }
        #endregion

    }
}
