/*
 * Contract shared by the activate, change and reset commands: a password and its confirmation.
 */
namespace Spotter.Common.Authentication
{
    public interface IPasswordCommand
    {
        string Password { get; set; }
        string ConfirmPassword { get; set; }
    }
}
