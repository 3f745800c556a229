/*
 * Same shape as ActivateUserCommand, a Guid with a new password and confirmation, but a separate
 * type.
 */
using Torvevik.Core.Common.Commands;
using System;

namespace Spotter.Common.Authentication
{
    public class ResetPasswordCommand : ICommand, IPasswordCommand
    {
        public Guid Guid { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
    }
}
