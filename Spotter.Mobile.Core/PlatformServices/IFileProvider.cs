/*
 * Opens the file at a full path and returns it as a Stream.
 */
using System.IO;

namespace Spotter.Mobile.Core.PlatformServices
{
    public interface IFileProvider
    {
        Stream GetFile(string fullPath);
    }
}
