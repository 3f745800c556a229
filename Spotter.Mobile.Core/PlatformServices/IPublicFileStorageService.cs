namespace Spotter.Mobile.Core.PlatformServices
{
    using Torvevik.Core.Mobile.Common.PlatformServices;

    /// <summary>
    /// File storage in a folder the user can reach, such as the saved report PDFs.
    /// </summary>
    public interface IPublicFileStorageService : IFileStorageService
    {
    }
}
