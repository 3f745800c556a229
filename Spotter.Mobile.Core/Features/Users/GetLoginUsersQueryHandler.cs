/*
 * Fetches the login users for a device key and tenant, listening for API errors only while that
 * one request runs. A server error response turns off the stored login dropdown flag and logs the
 * app out. The returned list is empty if the callback never runs.
 */
using System.Collections.Generic;
using System.Net;
using Torvevik.Core.Common.Network;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Newtonsoft.Json;
using Spotter.Common.Permissions;
using Spotter.Common.Users;

namespace Spotter.Mobile.Core.Features.Users
{
    using RestSharp.Portable;

    public class GetLoginUsersQueryHandler : IQueryHandler<GetLoginUsersQuery, List<LoginUserDto>>
    {
        private readonly IApiService apiService;
        private readonly IKeyValueStorageService storageService;

        public GetLoginUsersQueryHandler(IApiService apiService, IKeyValueStorageService storageService)
        {
            this.storageService = storageService;
            this.apiService = apiService;
        }

        public List<LoginUserDto> Execute(GetLoginUsersQuery request)
        {
            var users = new List<LoginUserDto>();

            // The handler is attached just before the request and detached after Wait. Errors from
            // other requests on the shared apiService therefore do not trigger the logout.
            apiService.ErrorReceived += this.ErrorReceived;

            // For example, DeviceKey "abc" and TenantId 7 give
            // "loginuser?devicekey=abc&tenantId=7".
            apiService.Get<List<LoginUserDto>>(string.Format("loginuser?devicekey={0}&tenantId={1}", request.DeviceKey, request.TenantId), result =>
            {
                users = result;
            }).Wait();

            apiService.ErrorReceived -= this.ErrorReceived;

            return users;
        }


        /// <summary>
        /// Only HTTP 500 reacts. Other error statuses leave storage and the session alone.
        /// </summary>
        private void ErrorReceived(object sender, IRestResponse e)
        {
            if (e.StatusCode == HttpStatusCode.InternalServerError)
            {
                // false.ToString() stores the text "False".
                storageService.Store("LoginDropdownEnabled", false.ToString());
                App.Logout();
            }
        }
    }
}
