/*
 * User as returned to callers: identity, tenant, active state, Created and Modified timestamps,
 * and assigned roles. It also holds the linked PE web email and user id, plus an AvailableTenants
 * list with TenantRequired and PEVerifyCodeRequired flags.
 */
using System;
using System.Collections.Generic;
using Torvevik.Core.Common;
using Spotter.Common.Tenants;

namespace Spotter.Common.Users
{
    public class UserDto
    {
        public int Id { get; set; }
        public int TenantId { get; set; }

        public bool IsActive { get; set; }

        public string Name { get; set; }

        public string EmailAddress { get; set; }
        public bool CanLogInOnAllDevices { get; set; }

        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }

        public List<RoleDto> Roles { get; set; }
        public string PEWebEmailAddress { get; set; }
        /// <summary>
        /// PEWebUserId is nullable, so a user can have no linked id.
        /// </summary>
        public int? PEWebUserId { get; set; }

        public List<TenantDto> AvailableTenants { get; set; }
        public bool TenantRequired { get; set; }

        public bool PEVerifyCodeRequired { get; set; }
    }

   
}
