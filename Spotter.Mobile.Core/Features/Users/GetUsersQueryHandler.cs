/*
 * Fetches the user list from the "user" endpoint and waits for the reply. The request key is added
 * as a query parameter when one is given. An empty list is returned if the callback never runs.
 */
using System.Collections.Generic;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Network;
using Spotter.Common.Permissions;
using Spotter.Common.Users;

namespace Spotter.Mobile.Core.Features.Users
{
    public class GetUsersQueryHandler : IQueryHandler<GetUsersQuery, List<UserDto>>
    {
        private readonly IApiService apiService;

        public GetUsersQueryHandler(IApiService apiService)
        {
            this.apiService = apiService;
        }

        public List<UserDto> Execute(GetUsersQuery request)
        {
            var users = new List<UserDto>();
            var url = "user";
            // Without an ApiKey the URL is just "user". With one it becomes "user?ApiKey="
            // followed by the key.
            if (request.ApiKey != null)
                url += string.Format("?ApiKey={0}", request.ApiKey);

            apiService.Get<List<UserDto>>(url, result =>
            {
                users = result;
            }).Wait();

            return users;
        }
    }
}
