/*
 * Minimal user entry of Id, Name and EmailAddress.
 */
using Torvevik.Core.Common;

namespace Spotter.Common.Users
{
    public class LoginUserDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
    }
}
