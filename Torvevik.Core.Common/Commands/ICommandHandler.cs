/*
 * Handlers run a command and return its outcome, the two-parameter form also carrying a typed
 * result.
 */
namespace Torvevik.Core.Common.Commands
{
    public interface ICommandHandler<TCommand> where TCommand : ICommand
    {
        CommandResultBase Execute(TCommand request);
    }

    public interface ICommandHandler<TCommand, TResult> where TCommand : ICommand<TResult>
    {
        CommandResultBase<TResult> Execute(TCommand request);
    }
}
