/*
 * Query for a list of RoleDto, optionally narrowed to one role Id.
 */
using System.Collections.Generic;
using Torvevik.Core.Common;
using Torvevik.Core.Common.Queries;

namespace Spotter.Common.Users
{
    public class GetRolesQuery : IQuery<List<RoleDto>>
    {
        public int? Id { get; set; }
    }
}
