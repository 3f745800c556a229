using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Queries;

namespace Torvevik.Core.Common.Mediator
{
    /// <summary>
    /// Finds the handler interface closed over the request's runtime type and asks getHandler for
    /// an instance of it on every call, so handlers that keep per-request state never share one.
    /// Holds no per-call state, so it may run on several threads at once and re-enter itself.
    /// </summary>
    public class ReflectionMediator : IMediator
    {
        private static readonly ConcurrentDictionary<Type, MethodInfo> executeMethods = new ConcurrentDictionary<Type, MethodInfo>();
        private readonly Func<Type, object> getHandler;

        public ReflectionMediator(Func<Type, object> getHandler)
        {
            this.getHandler = getHandler;
        }

        public CommandResultBase Execute(ICommand commandRequest)
        {
            var handlerType = typeof(ICommandHandler<>).MakeGenericType(commandRequest.GetType());
            return (CommandResultBase)Invoke(handlerType, commandRequest);
        }

        public CommandResultBase<TResult> Execute<TResult>(ICommand<TResult> commandRequest)
        {
            var handlerType = typeof(ICommandHandler<,>).MakeGenericType(commandRequest.GetType(), typeof(TResult));
            return (CommandResultBase<TResult>)Invoke(handlerType, commandRequest);
        }

        public TResult Request<TResult>(IQuery<TResult> queryRequest)
        {
            var handlerType = typeof(IQueryHandler<,>).MakeGenericType(queryRequest.GetType(), typeof(TResult));
            return (TResult)Invoke(handlerType, queryRequest);
        }

        private object Invoke(Type handlerType, object request)
        {
            var handler = getHandler(handlerType);
            var execute = executeMethods.GetOrAdd(handlerType, type => type.GetMethod("Execute"));
            try
            {
                return execute.Invoke(handler, new[] { request });
            }
            catch (TargetInvocationException ex)
            {
                // The handler's own exception reaches the caller, not the reflection wrapper.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
