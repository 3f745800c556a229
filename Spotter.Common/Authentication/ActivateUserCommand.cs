/*
 * Command pairing a Guid with a new password and its confirmation, exposed through
 * IPasswordCommand.
 */
using System;
using Torvevik.Core.Common.Commands;

namespace Spotter.Common.Authentication
{
    public class ActivateUserCommand : ICommand, IPasswordCommand
    {
        public Guid Guid { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
    }
}
