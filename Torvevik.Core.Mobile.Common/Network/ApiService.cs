/*
 * Sends REST calls through RestSharp.Portable and delivers typed results to caller-supplied
 * callbacks. Every public verb method funnels into MakeRequest, which serializes the payload to
 * JSON and builds a cache key from it. Depending on the cache option and host reachability, it
 * answers from the mediator-backed cache or sends the request, retrying on connection failures.
 * HandleResponse then sorts the status code, deserializes the body, stores it in the cache and
 * runs the callback. Failures go to virtual hooks that show alerts, rate-limited by static
 * timestamps shared by every instance.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using RestSharp.Portable;
using Newtonsoft.Json;
using Torvevik.Core.Mobile.Common.PlatformServices;
using System.Text.RegularExpressions;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Common.Mediator;
using System.Threading;
using Torvevik.Core.Mobile.Common.Logger;

namespace Torvevik.Core.Mobile.Common.Network
{
    public class ApiService : IApiService
    {
        private readonly string apiUrl;
        private readonly IReachability reachability;
        private readonly IAlertView alertView;
        private readonly IMediator mediator;
        private readonly ILogger logger;

        /// <summary>
        /// One timestamp per kind of alert, static so the rate limit holds across all instances;
        /// exceptions and error responses share lastErrorDate.
        /// </summary>
        private static DateTime? lastReachabilityDate;
        private static DateTime? lastUnauthorizedDate;
        private static DateTime? lastErrorDate;

        /// <summary>
        /// Static, so the offline-cache alert appears once per offline stretch; it is cleared only
        /// when a cache read happens while the host is reachable.
        /// </summary>
        private static bool cachedMessageShown;

        public ApiService(string apiUrl, IReachability reachability, IAlertView alertView, IMediator mediator, ILogger logger)
        {
            this.logger = logger;
            this.apiUrl = apiUrl;
            this.alertView = alertView;
            this.reachability = reachability;
            this.mediator = mediator;
        }

        /// <summary>
        /// Raised from OnRequestError, so it fires for non-success statuses other than 400, 401 and
        /// 403, unless a subclass overrides that hook.
        /// </summary>
        public event EventHandler<IRestResponse> ErrorReceived;

        /// <summary>
        /// No data is sent, so the cache key for a GET is the endpoint followed by "_".
        /// </summary>
        public async Task Get<TResult>(string endpoint, Action<TResult> successAction = null, CacheRetrievalOption cacheOption = CacheRetrievalOption.Never, TimeSpan? cacheDuration = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            await MakeRequest<TResult>(endpoint, HttpMethod.Get, successAction: successAction, cacheOption: cacheOption, cacheDuration: cacheDuration, cancellationToken: cancellationToken);
        }

        public async Task Post<TResult>(string endpoint, object data, Action<TResult> successAction = null, CacheRetrievalOption cacheOption = CacheRetrievalOption.Never,
            TimeSpan? cacheDuration = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            await MakeRequest(endpoint, HttpMethod.Post, data: data, successAction: successAction, cacheOption: cacheOption, cacheDuration: cacheDuration, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// File uploads take no cache option, so they never read from or write to the cache.
        /// </summary>
        public async Task PostFile<TResult>(string endpoint, object data, byte[] file, string fileName, Action<TResult> successAction = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            await MakeRequest(endpoint, HttpMethod.Post, data: data, file: file, fileName: fileName, successAction: successAction, cancellationToken: cancellationToken);
        }

        public async Task Put<TResult>(string endpoint, object data, Action<TResult> successAction = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            await MakeRequest(endpoint, HttpMethod.Put, data: data, successAction: successAction, cancellationToken: cancellationToken);
        }

        public async Task PutFile<TResult>(string endpoint, object data, byte[] file, string fileName, Action<TResult> successAction = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            await MakeRequest(endpoint, HttpMethod.Put, data: data, file: file, fileName: fileName, successAction: successAction, cancellationToken: cancellationToken);
        }

        public async Task Delete<TResult>(string endpoint, Action<TResult> successAction = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            await MakeRequest<TResult>(endpoint, HttpMethod.Delete, successAction: successAction, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// retryCount holds the recursion depth; each retry calls this method again with the count
        /// plus one.
        /// </summary>
        private async Task MakeRequest<TResult>(string endpoint, HttpMethod method, object data = null, byte[] file = null, string fileName = null,
            Action<TResult> successAction = null, CacheRetrievalOption cacheOption = CacheRetrievalOption.Never, TimeSpan? cacheDuration = null,
            CancellationToken cancellationToken = default(CancellationToken), int retryCount = 0)
        {
            // Stays empty when there is no payload; it is used for both the cache key and the
            // request log.
            string dataString = "";
            if (data != null)
            {
                using (var stringWriter = new StringWriter())
                using (var writer = new JsonTextWriter(stringWriter))
                {
                    new JsonSerializer().Serialize(writer, data);
                    writer.Close();
                    dataString = stringWriter.ToString();
                }
            }

            // The key includes the serialized payload, so the same endpoint with different data is
            // cached separately, e.g. "/items" with data {"Id":3} gives "/items_{"Id":3}".
            var cacheKey = endpoint + "_" + dataString;

            // Reachability is read once here and decides both the cache branch and the network
            // branch below.
            var canReachHost = reachability.CanReachHost();

            // If they only want the cache when we're offline, or they always want the cache...
            if ((cacheOption == CacheRetrievalOption.OnlyWhenOffline && !canReachHost) || cacheOption == CacheRetrievalOption.Always)
            {
                // A null result counts as a miss; execution then falls through to the network if
                // the host is reachable, or to OnHostNotReachable if not.
                var result = mediator.Request(new GetItemFromCacheQuery<TResult>(cacheKey));

                if (result != null)
                {
                    ShowCacheMessage(canReachHost);

                    logger.Log($"[Cache Hit]: {cacheKey}");

                    successAction?.Invoke(result);

                    return;
                }

                logger.Log($"[Cache Miss]: {cacheKey}");
            }

            // If we *can* reach the api, make request. Otherwise handle host being unreachable
            if(canReachHost)
            {
                var request = new RestRequest(endpoint, method);
                // With a file attached, the data goes through AddObject next to the file instead
                // of as the request body.
                if (file != null)
                {
                    request.AddFile("file", file, fileName);

                    if (data != null)
                    {
                        request.AddObject(data);
                    }
                }
                else if (data != null)
                {
                    request.AddBody(data);
                }

                // Called before every attempt, because each retry rebuilds the request, so a
                // subclass can add headers or parameters here.
                OnBeforeRequestExecuted(request);

                IRestResponse response;
                try
                {
                    using (var client = new RestClient(apiUrl))
                    {
                        // Makes non-success statuses come back as a response instead of throwing,
                        // so HandleResponse can sort them.
                        client.IgnoreResponseStatusCode = true;

                        // The payload is masked before logging; the request itself still carries
                        // the real data.
                        logger.Log($"[Request {method}]: {apiUrl}{endpoint}, [Data]: {CleanseData(dataString)}");

                        response = await client.Execute(request, cancellationToken);
                    }
                }
                catch (WebException webException)
                {
                    // If the status is connect failure, retry request
                    if (webException.Status == WebExceptionStatus.ConnectFailure && reachability.CanReachHost() && retryCount < 10)
                    {
                        await Task.Delay(1000);

                        logger.Log($"[Retry]: {retryCount.ToString()}");

                        await MakeRequest(endpoint, method, data, file, fileName, successAction, cacheOption, cacheDuration, cancellationToken, retryCount + 1);
                    }
                    else
                    {
                        OnRequestException(webException);
                        logger.Log(webException.Message);
                    }

                    return;
                }
                catch(Exception e) when (!(e is OperationCanceledException && cancellationToken.IsCancellationRequested))
                {
                    OnRequestException(e);
                    logger.Log(e.Message);

                    return;
                }
                
                HandleResponse(endpoint, request, response, cacheKey, successAction, cacheOption, cacheDuration);
            }
            else
            {
                OnHostNotReachable();
            }
        }

        /// <summary>
        /// The greedy pattern runs from the Password key to the last quote in the string, so
        /// {"Password":"x","Name":"y"} is logged as {"Password":"*****"}; it matches only that
        /// exact key spelling with no spaces.
        /// </summary>
        string CleanseData(string dataString)
        {
            return Regex.Replace(dataString, "\"Password\":\"(.*)\"", "\"Password\":\"*****\"");
        }

        private void HandleResponse<TResult>(string endpoint, IRestRequest request, IRestResponse response, string cacheKey, Action<TResult> successAction = null, CacheRetrievalOption cacheOption = CacheRetrievalOption.Never, TimeSpan? cacheDuration = null)
        {
            // Decoded as UTF-8 once and reused for logging, validation, deserialization and the
            // cache entry.
            string resultString = Encoding.UTF8.GetString(response.RawBytes, 0, response.RawBytes.Length);

            logger.Log($"[Request Complete]: {apiUrl}{endpoint}. [Status Code]: {response.StatusCode}");

            // 401 and 403 stop here: no callback, no cache write, only the unauthorized alert.
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                logger.Log(resultString);
                OnRequestUnauthorized();
                return;
            }

            // Only 200 and 201 count as success. A 400 is handed to ResponseIsValid and, if
            // accepted, flows on to the callback; any other status, 204 included, goes to
            // OnRequestError.
            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created)
            {
                logger.Log(resultString);
                if (response.StatusCode != HttpStatusCode.BadRequest)
                {
                    OnRequestError(response);
                    return;
                }

                if (!ResponseIsValid(resultString))
                {
                    return;
                }
            }

            if (resultString == null)
            {
                return;
            }

            TResult result;

            // byte[] results skip JSON and receive the raw body unchanged.
            if (typeof(TResult) == typeof(byte[]))
            {
                result = (TResult)(object)response.RawBytes;
            }
            else
            {
                // SupportMultipleContent lets the reader accept a body with several top-level JSON
                // values; Deserialize reads the first one.
                using (var reader = new StringReader(resultString))
                using (var jsonReader = new JsonTextReader(reader) { SupportMultipleContent = true })
                {
                    result = new JsonSerializer().Deserialize<TResult>(jsonReader);
                }
            }

            // Responses other than a 400 are stored for either cache option, so later offline or
            // always reads can find them; the stored value is the raw response text.
            if (response.StatusCode != HttpStatusCode.BadRequest && (cacheOption == CacheRetrievalOption.Always || cacheOption == CacheRetrievalOption.OnlyWhenOffline))
            {
                logger.Log($"[Cache Add] Key:{cacheKey}, Seconds: {(cacheDuration.HasValue ? cacheDuration.Value.TotalSeconds.ToString() : "Infinite")}");

                // A null duration gives a null expiry, logged as "Infinite"; a five-minute
                // duration gives an expiry 300 seconds after the current UTC time.
                var cacheItem = new CacheItem
                {
                    Key = cacheKey,
                    Value = resultString,
                    ExpireDateUtc = cacheDuration != null ? (DateTime?)DateTime.UtcNow.AddSeconds(cacheDuration.Value.TotalSeconds) : null
                };

                mediator.Execute(new AddItemToCacheCommand(cacheItem));
            }

            // The callback runs before the OnRequestSuccess hook, and both run only after any
            // cache write.
            successAction?.Invoke(result);

            OnRequestSuccess(request, result);
        }

        /// <summary>
        /// Runs only on a cache hit. Offline it shows the notice once, online it clears the flag so
        /// the next offline hit shows it again.
        /// </summary>
        private void ShowCacheMessage(bool canReachHost)
        {
            if (!canReachHost && !cachedMessageShown)
            {
                cachedMessageShown = true;

                alertView.Show("So You Know...", "You are not connected to the Internet. All data being displayed is as it was the last time the device was connected.", "OK");
            }
            else if (canReachHost)
            {
                cachedMessageShown = false;
            }
        }

        public virtual void OnBeforeRequestExecuted(IRestRequest request) { }

        /// <summary>
        /// The default accepts every 400 body, so such responses are deserialized and passed to the
        /// callback unless a subclass rejects them.
        /// </summary>
        public virtual bool ResponseIsValid(string resultString)
        {
            return true;
        }

        public virtual void OnRequestSuccess<TResult>(IRestRequest request, TResult result) { }

        public virtual void OnHostNotReachable()
        {
            ShowThrottledMessage(ref lastReachabilityDate, "You are currently offline, and we could not retrieve your data. Please check your Internet connection and try reloading.");
        }

        public virtual void OnRequestException(Exception e)
        {
            ShowThrottledMessage(ref lastErrorDate, "An error has occurred while processing your request. Please try again later.");
        }

        public virtual void OnRequestError(IRestResponse response)
        {
            ErrorReceived?.Invoke(this, response);

            ShowThrottledMessage(ref lastErrorDate, "An error has occurred while processing your request. Please try again later.");
        }

        public virtual void OnRequestUnauthorized()
        {
            ShowThrottledMessage(ref lastUnauthorizedDate, "You do not have access to perform this request. Please contact your administrator and try again.");
        }

        /// <summary>
        /// The alert shows if none of this kind has been shown, or if the last one was more than
        /// two seconds ago; ref writes the new time back to the static field. For example, two
        /// errors one second apart show a single alert.
        /// </summary>
        public void ShowThrottledMessage(ref DateTime? dateToCheck, string message)
        {
            if (dateToCheck == null || dateToCheck.Value.AddSeconds(2) < DateTime.Now)
            {
                alertView.ShowError(message, "OK");

                dateToCheck = DateTime.Now;
            }
        }
    }
}
