/*
 * Command carrying the current password plus a new one and its confirmation; the new pair fulfils
 * IPasswordCommand.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Common.Authentication
{
    public class ChangePasswordCommand : ICommand, IPasswordCommand
    {
        public string OldPassword { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
    }
}
