/*
 * Role with Id, Name, a list of PermissionDto and a NotDeletable flag.
 */
using System.Collections.Generic;
using Torvevik.Core.Common;

namespace Spotter.Common.Users
{
    public class RoleDto
    {
        public int Id { get; set; }
        public bool NotDeletable { get; set; }

        public string Name { get; set; }
        public List<PermissionDto> Permissions { get; set; }
    }
}
