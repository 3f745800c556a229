/*
 * Endpoint command built on EndpointCommandBase that carries a list of UserDto and is answered
 * with a list of LoginUserDto.
 */
using System.Collections.Generic;
using Torvevik.Core.Common;
using Torvevik.Core.Common.Commands;
using Spotter.Common.Endpoints;
using Spotter.Common.Inspections;
using Spotter.Contracts;

namespace Spotter.Common.Users
{   
    public class UserFilterCallbackCommand : EndpointCommandBase, ICommand<List<LoginUserDto>>
    {
        public List<UserDto> Users { get; set; }
    }
}
