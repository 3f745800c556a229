/*
 * The key is read from key-value storage on every request rather than once, so a key stored or
 * cleared later applies to the next call without a new service.
 */
using RestSharp.Portable;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Mobile.Common.Logger;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;

namespace Torvevik.Core.Mobile.Droid.ApiClient
{
    /// <summary>
    /// Sends the API key stored at sign-in with every request, in an ApiKey header.
    /// </summary>
    public class KeyedApiService : ApiService
    {
        private readonly IKeyValueStorageService storageService;

        public KeyedApiService(string apiUrl, IReachability reachability, IAlertView alertView, IMediator mediator, ILogger logger, IKeyValueStorageService storageService)
            : base(apiUrl, reachability, alertView, mediator, logger)
        {
            this.storageService = storageService;
        }

        public override void OnBeforeRequestExecuted(IRestRequest request)
        {
            var apiKey = storageService.GetByKey("ApiKey");
            // With no key stored (null or empty), the request goes out without the header.
            if (!string.IsNullOrEmpty(apiKey))
            {
                request.AddHeader("ApiKey", apiKey);
            }
        }
    }
}
