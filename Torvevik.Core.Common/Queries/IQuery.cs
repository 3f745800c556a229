/*
 * A query names its result type, and a handler executes it and returns that result.
 */
namespace Torvevik.Core.Common.Queries
{
    public interface IQuery<TResult>
    {
    }

    public interface IQueryHandler<TQuery, TResult> where TQuery : IQuery<TResult>
    {
        TResult Execute(TQuery request);
    }
}
