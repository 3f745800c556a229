namespace Torvevik.Core.Common.Commands
{
    /// <summary>
    /// Marks a request that can carry validation errors back (see CommandExtensions.HasError).
    /// </summary>
    public interface ICommandInstance
    {
    }

    /// <summary>
    /// A command without a result value; its handler returns a plain CommandResultBase.
    /// </summary>
    public interface ICommand : ICommandInstance
    {
    }

    /// <summary>
    /// A command whose handler returns a CommandResultBase&lt;TResult&gt;. It does not derive from
    /// ICommand, so it never reaches the mediator's ICommand overload.
    /// </summary>
    public interface ICommand<TResult>
    {
    }
}
