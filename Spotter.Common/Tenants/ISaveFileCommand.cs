using System.IO;
using Torvevik.Core.Common.Commands;

namespace Spotter.Common.Tenants
{
    /// <summary>
    /// Passes the stream through as is; this contract does not say who closes it.
    /// </summary>
    public interface ISaveFileCommand
    {
        string FileName { get; set; }
        Stream Stream { get; set; }
    }

    /// <summary>
    /// A file-saving command whose handler answers with TResult.
    /// </summary>
    public interface ISaveFileCommand<TResult> : ISaveFileCommand, ICommand<TResult>
    {
    }
}
