using System.IO;

namespace Torvevik.Core.Mobile.Common.PlatformServices
{
    /// <summary>
    /// Files under the app's storage folder. Save returns the path relative to that folder
    /// (directory included), which Retrieve, Delete and GetFullPath take back.
    /// </summary>
    public interface IFileStorageService
    {
        string Save(Stream stream, string directory, string fileName);
        Stream Retrieve(string path);
        void Delete(string path);
        string GetFullPath(string path);
    }
}
