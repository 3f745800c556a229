/*
 * Message carrying the chosen login user through a public field.
 */
using Spotter.Common.Users;

namespace Spotter.Mobile.Core.Features.Users
{ 
	public class UserSelectedMessage
	{
        public LoginUserDto User;
        public UserSelectedMessage(LoginUserDto user)
		{
            User = user;
		}
	}
}
