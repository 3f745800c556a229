/*
 * Extends IMediator with asynchronous commands and queries. Results reach the caller through the
 * success callback, since each returned Task carries no value; for plain commands that callback is
 * optional.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Common.Queries;

namespace Spotter.Mobile.Core.Mediator
{
    public interface IAsyncMediator : IMediator
    {
        Task ExecuteAsync(ICommand commandRequest, Action<CommandResultBase> successHandler = null);
        Task ExecuteAsync<TResult>(ICommand<TResult> commandRequest, Action<CommandResultBase<TResult>> successHandler);
        Task RequestAsync<TResult>(IQuery<TResult> queryRequest, Action<TResult> successHandler);
    }
}
