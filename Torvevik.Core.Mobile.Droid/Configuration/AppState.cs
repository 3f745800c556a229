using Android.App;
using SimpleInjector;

namespace Torvevik.Core.Mobile.Droid.Configuration
{
    /// <summary>
    /// The running application and its foreground activity, for code that has no context of its
    /// own. CoreApplication and CoreActivity keep them current.
    /// </summary>
    public static class AppState
    {
        public static Application Application { get; set; }

        public static Activity CurrentActivity { get; set; }

        /// <summary>
        /// The container CoreAndroidConfiguration filled, for the framework's own lookups.
        /// </summary>
        internal static Container Container { get; set; }
    }
}
