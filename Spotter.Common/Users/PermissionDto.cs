/*
 * A permission's Id and Name.
 */
using Torvevik.Core.Common;

namespace Spotter.Common.Users
{
    public class PermissionDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
