using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Queries;

namespace Torvevik.Core.Common.Mediator
{
    /// <summary>
    /// Sends a command or query to the one handler registered for its type.
    /// </summary>
    public interface IMediator
    {
        CommandResultBase Execute(ICommand commandRequest);
        CommandResultBase<TResult> Execute<TResult>(ICommand<TResult> commandRequest);
        TResult Request<TResult>(IQuery<TResult> queryRequest);
    }
}
