/*
 * Extends the user DTO with a selection flag for display.
 */
using Spotter.Common.Users;

namespace Spotter.Mobile.Core.Features.Users
{
    public class UserViewModel : UserDto
    {
        public UserViewModel()
        {
        }

        public bool IsSelected { get; set; }
    }
}
