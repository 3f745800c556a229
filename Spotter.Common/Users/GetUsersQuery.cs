/*
 * Query for a list of UserDto, with an optional Id and an ApiKey string as criteria.
 */
using System.Collections.Generic;
using Torvevik.Core.Common;
using Torvevik.Core.Common.Queries;

namespace Spotter.Common.Users
{
    public class GetUsersQuery : IQuery<List<UserDto>>
    {
        public int? Id { get; set; }
        public string ApiKey { get; set; }
    }
}
