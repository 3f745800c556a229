using System;
using System.Threading;
using System.Threading.Tasks;
using RestSharp.Portable;
using Torvevik.Core.Mobile.Common.Features.Caching;

namespace Torvevik.Core.Mobile.Common.Network
{
    /// <summary>
    /// Calls the API by endpoint relative to its base URL. The success action runs only on success,
    /// before the task completes; failures are reported to the user, not thrown.
    /// </summary>
    public interface IApiService
    {
        event EventHandler<IRestResponse> ErrorReceived;

        Task Get<TResult>(string endpoint, Action<TResult> successAction = null, CacheRetrievalOption cacheRetrievalOption = CacheRetrievalOption.Never, TimeSpan? cacheDuration = null,
            CancellationToken cancellationToken = default(CancellationToken));

        Task Post<TResult>(string endpoint, object data, Action<TResult> successAction = null, CacheRetrievalOption cacheOption = CacheRetrievalOption.Never,
            TimeSpan? cacheDuration = null, CancellationToken cancellationToken = default(CancellationToken));

        Task PostFile<TResult>(string endpoint, object data, byte[] file, string fileName, Action<TResult> successAction = null, CancellationToken cancellationToken = default(CancellationToken));

        Task Put<TResult>(string endpoint, object data, Action<TResult> successAction = null, CancellationToken cancellationToken = default(CancellationToken));

        Task Delete<TResult>(string endpoint, Action<TResult> successAction = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
