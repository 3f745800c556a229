using System.IO;
using Android.App;
using Torvevik.Core.Mobile.Common.PlatformServices;

namespace Torvevik.Core.Mobile.Droid.PlatformServices
{
    /// <summary>
    /// Files under StorageDirectory, the app's private files folder unless a subclass names
    /// another. Paths handed out and taken back are relative to it.
    /// </summary>
    public class FileStorageService : IFileStorageService
    {
        public virtual string StorageDirectory => Application.Context.FilesDir.Path;

        /// <summary>
        /// Writes the stream from its current position, replacing any file of that name; the
        /// caller keeps the stream.
        /// </summary>
        public string Save(Stream stream, string directory, string fileName)
        {
            var path = Path.Combine(directory, fileName);
            var fullPath = GetFullPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            using (var file = File.Create(fullPath))
            {
                stream.CopyTo(file);
            }
            return path;
        }

        /// <summary>
        /// A copy in memory, so the file (a database may be open on it) is not held.
        /// </summary>
        public Stream Retrieve(string path)
        {
            var copy = new MemoryStream();
            using (var file = new FileStream(GetFullPath(path), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                file.CopyTo(copy);
            }
            copy.Position = 0;
            return copy;
        }

        public void Delete(string path)
        {
            File.Delete(GetFullPath(path));
        }

        public string GetFullPath(string path)
        {
            return Path.Combine(StorageDirectory, path);
        }
    }
}
