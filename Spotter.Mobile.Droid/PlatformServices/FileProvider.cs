/*
 * Reads a whole file into a memory stream, closes the file, and rewinds the stream so the caller,
 * who owns it, reads from the start.
 */
using System.IO;
using Spotter.Mobile.Core.PlatformServices;

namespace Spotter.Mobile.Droid.PlatformServices
{
    public class FileProvider : IFileProvider
    {
        public Stream GetFile(string fullPath)
        {
            var stream = new MemoryStream();
            using (var fileStream = File.OpenRead(fullPath))
            {
                fileStream.CopyTo(stream);
            }

            stream.Seek(0, SeekOrigin.Begin);

            return stream;
        }
    }
}
