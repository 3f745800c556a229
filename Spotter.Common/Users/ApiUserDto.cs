/*
 * UserDto extended with an API key and a list of permission strings.
 */
using System.Collections.Generic;

namespace Spotter.Common.Users
{
    public class ApiUserDto : UserDto
    {
        public string ApiKey { get; set; }
        public List<string> Permissions { get; set; }
    }
}
