/*
 * Sign-in request answered with an ApiUserDto; besides email and password it carries a device key,
 * tenant and verify code, each nullable so any can be omitted, plus an IsRefresh switch.
 */
using System;
using Torvevik.Core.Common.Commands;

namespace Spotter.Common.Authentication
{
    public class AuthenticateUserCommand : ICommand<Users.ApiUserDto>
    {
        public AuthenticateUserCommand()
        {
            // default false
            this.IsRefresh = false;
        }

        public String EmailAddress { get; set; }
        public String Password { get; set; }
        public Guid? DeviceKey { get; set; }
        public int? TenantId { get; set; }
        public int? PEVerifyCode { get; set; }
        public bool IsRefresh { get; set; }
    }
}
