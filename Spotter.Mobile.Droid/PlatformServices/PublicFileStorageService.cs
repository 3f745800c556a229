/*
 * A FileStorageService whose directory is a named folder under the device's external storage root.
 */
using System.IO;
using Android.OS;
using Torvevik.Core.Mobile.Droid.PlatformServices;
using Spotter.Mobile.Core.PlatformServices;

namespace Spotter.Mobile.Droid.PlatformServices
{
    public class PublicFileStorageService : FileStorageService, IPublicFileStorageService
    {
        private readonly string appFolder;

        public PublicFileStorageService(string appFolder)
        {
            this.appFolder = appFolder;
        }

        /// <summary>
        /// Recomputed on each access; with a root of /sdcard and "Documents" it gives
        /// /sdcard/Documents.
        /// </summary>
        public override string StorageDirectory => Path.Combine(Environment.ExternalStorageDirectory.Path, appFolder);
    }
}
