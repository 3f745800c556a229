/*
 * Runs the reflection mediator's synchronous Execute and Request calls on a task from
 * Task.Factory.StartNew so callers can await them, then passes a non-null result to the optional
 * success handler after the await. A null result, or no handler, just completes the task.
 */
using System;
using System.Threading.Tasks;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Exceptions;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Common.Validation;
using Torvevik.Core.Mobile.Common.Exceptions;

namespace Spotter.Mobile.Core.Mediator
{
    public class AsyncMediator : ReflectionMediator, IAsyncMediator
    {
        public AsyncMediator(Func<Type, object> getHandler) : base(getHandler)
        {
        }

        /// <summary>
        /// An exception thrown by Execute surfaces when the task is awaited, so the handler is
        /// skipped; the handler runs after the await, on the caller's synchronization context when
        /// one is present, and the two overloads below follow the same pattern.
        /// </summary>
        public async Task ExecuteAsync(ICommand commandRequest, Action<CommandResultBase> successHandler = null)
        {
            var result = await Task.Factory.StartNew(() => Execute(commandRequest));
            if (result != null && successHandler != null)
            {
                successHandler(result);
            }
        }

        public async Task ExecuteAsync<TResult>(ICommand<TResult> commandRequest, Action<CommandResultBase<TResult>> successHandler = null)
        {
            var result = await Task.Factory.StartNew(() => Execute(commandRequest));
            if (result != null && successHandler != null)
            {
                successHandler(result);
            }
        }

        public async Task RequestAsync<TResult>(IQuery<TResult> queryRequest, Action<TResult> successHandler = null)
        {
            var result = await Task.Factory.StartNew(() => Request(queryRequest));
            if (result != null && successHandler != null)
            {
                successHandler(result);
            }
        }
    }
}
