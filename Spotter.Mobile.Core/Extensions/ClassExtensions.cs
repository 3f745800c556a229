/*
 * Wraps any value as the Result of a new CommandResultBase, so plain values can be returned as
 * command results.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Extensions
{
    public static class ClassExtensions
    {
        public static CommandResultBase<T> AsResult<T>(this T value)
        {
            return new CommandResultBase<T> {Result = value};
        }
    }
}
