/*
 * Command carrying only the email address of the account concerned.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Common.Authentication
{
    public class ForgotPasswordCommand : ICommand
    {
        public string EmailAddress { get; set; }
    }
}
