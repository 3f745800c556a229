/*
 * These methods send commands, queries and file uploads asynchronously. No method returns a result
 * through its Task, so a result reaches the caller only through the optional success callback.
 */
using System;
using System.Threading.Tasks;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Features.Caching;

namespace Torvevik.Core.Mobile.Common.Mediator
{
    /// <summary>
    /// Sends commands, queries and uploads to the API's execute, request and upload endpoints.
    /// </summary>
    public interface IHttpMediator
    {
        Task Execute(ICommand commandRequest, Action successAction = null);
        Task Execute<TResult>(ICommand<TResult> commandRequest, Action<TResult> successAction = null);
        /// <summary>
        /// By default a query never uses the cache, and cacheDuration may stay null.
        /// </summary>
        Task Request<TResult>(IQuery<TResult> queryRequest, Action<TResult> successAction = null, CacheRetrievalOption cacheOption = CacheRetrievalOption.Never, TimeSpan? cacheDuration = null);
        Task Upload<TResult>(ICommand<TResult> commandRequest, byte[] file, string fileName, Action<TResult> successAction = null);
    }
}
