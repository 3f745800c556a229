/*
 * Query for a list of LoginUserDto for one DeviceKey and TenantId, neither of them nullable.
 */
using System;
using System.Collections.Generic;
using Torvevik.Core.Common;
using Torvevik.Core.Common.Queries;

namespace Spotter.Common.Users
{
    public class GetLoginUsersQuery : IQuery<List<LoginUserDto>>
    {
        public Guid DeviceKey { get; set; }
        public int TenantId { get; set; }
    }
}
