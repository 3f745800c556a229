using System.IO;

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
}
