using System;
using RestSharp.Portable;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Mobile.Common.Logger;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid.ApiClient;
using Spotter.Common.Authentication;

namespace Spotter.Mobile.Droid.PlatformServices
{
    /// <summary>
    /// Before a request past the key's APIKeyTimeOut, signs in again with the stored email and
    /// password (IsRefresh, so the signed-in user stays as is), then sends the request with the new
    /// key, so an expired key never brings back the sign-in screen.
    /// </summary>
    public class RefreshingApiService : KeyedApiService
    {
        private readonly IMediator mediator;
        private readonly IKeyValueStorageService storageService;

        public RefreshingApiService(string apiUrl, IReachability reachability, IAlertView alertView, IMediator mediator, ILogger logger, IKeyValueStorageService storageService)
            : base(apiUrl, reachability, alertView, mediator, logger, storageService)
        {
            this.mediator = mediator;
            this.storageService = storageService;
        }

        public override void OnBeforeRequestExecuted(IRestRequest request)
        {
            if (request.Resource != "authenticate" && KeyTimedOut())
            {
                mediator.Execute(new AuthenticateUserCommand
                {
                    EmailAddress = storageService.GetByKey("PEUserEmailAddress"),
                    Password = storageService.GetByKey("Password"),
                    DeviceKey = App.DeviceKey,
                    TenantId = int.TryParse(storageService.GetByKey("TenantId"), out var tenantId) ? tenantId : (int?)null,
                    IsRefresh = true
                });
            }

            base.OnBeforeRequestExecuted(request);
        }

        /// <summary>
        /// True for a signed-in key (a password is stored with it) whose time, stored in the
        /// device's culture at sign-in, has passed.
        /// </summary>
        private bool KeyTimedOut()
        {
            return !string.IsNullOrEmpty(storageService.GetByKey("Password"))
                && DateTime.TryParse(storageService.GetByKey("APIKeyTimeOut"), out var timeOut)
                && timeOut < DateTime.Now;
        }
    }
}
