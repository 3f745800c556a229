using Android.App;
using Android.Content;
using Torvevik.Core.Mobile.Common.PlatformServices;

namespace Torvevik.Core.Mobile.Droid.PlatformServices
{
    /// <summary>
    /// Values kept in shared preferences of their own, so they outlive the app's process.
    /// </summary>
    public class KeyValueStorageService : IKeyValueStorageService
    {
        private readonly ISharedPreferences preferences = Application.Context.GetSharedPreferences("KeyValueStorage", FileCreationMode.Private);

        public string GetByKey(string key)
        {
            lock (preferences)
            {
                return preferences.GetString(key, null);
            }
        }

        /// <summary>
        /// A null value removes the key.
        /// </summary>
        public void Store(string key, string value)
        {
            lock (preferences)
            {
                var editor = preferences.Edit();
                (value == null ? editor.Remove(key) : editor.PutString(key, value)).Commit();
            }
        }

        public void Delete(string key)
        {
            lock (preferences)
            {
                preferences.Edit().Remove(key).Commit();
            }
        }
    }
}
