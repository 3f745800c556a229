/*
 * Lazily loads font assets through the current activity and caches each typeface in a static
 * field. Each property loads its font on first access when an activity is available and reuses it
 * afterwards. With no current activity a property returns null and tries again on the next access.
 * Once loaded, a typeface stays cached for the life of the process even when the activity changes.
 */
using Android.Graphics;
using Torvevik.Core.Mobile.Droid.Configuration;


namespace Spotter.Mobile.Droid.PlatformServices
{
    public static class FontProvider
    {
        /// <summary>
        /// Null until the first access that finds a current activity.
        /// </summary>
        private static Typeface fontAwesome;
        public static Typeface FontAwesome
        {
            get
            {
                // The activity supplies the asset manager; without one there is nothing to load
                // from.
                if (fontAwesome == null && AppState.CurrentActivity != null)
                {
                    fontAwesome = Typeface.CreateFromAsset(AppState.CurrentActivity.Assets, "fonts/fontawesome.ttf");
                }

                // Null here means no activity was available yet.
                return fontAwesome;
            }
        }

        private static Typeface droidRegular;
        public static Typeface DroidRegular
        {
            get
            {
                if (droidRegular == null && AppState.CurrentActivity != null)
                {
                    // Same pattern as FontAwesome, for a different asset.
                    droidRegular = Typeface.CreateFromAsset(AppState.CurrentActivity.Assets, "fonts/DroidSans.ttf");
                }

                return droidRegular;
            }
        }

        private static Typeface droidBold;
        public static Typeface DroidBold
        {
            get
            {
                if (droidBold == null && AppState.CurrentActivity != null)
                {
                    droidBold = Typeface.CreateFromAsset(AppState.CurrentActivity.Assets, "fonts/DroidSans-Bold.ttf");
                }

                return droidBold;
            }
        }

        private static Typeface montserratBold;
        public static Typeface MontserratBold
        {
            get
            {
                if (montserratBold == null && AppState.CurrentActivity != null)
                {
                    montserratBold = Typeface.CreateFromAsset(AppState.CurrentActivity.Assets, "fonts/Montserrat-Bold.ttf");
                }

                return montserratBold;
            }
        }

        private static Typeface openSansBold;
        public static Typeface OpenSansBold
        {
            get
            {
                if (openSansBold == null && AppState.CurrentActivity != null)
                {
                    openSansBold = Typeface.CreateFromAsset(AppState.CurrentActivity.Assets, "fonts/OpenSans-Bold.ttf");
                }

                return openSansBold;
            }
        }

        private static Typeface openSansSemiBold;
        public static Typeface OpenSansSemiBold
        {
            get
            {
                if (openSansSemiBold == null && AppState.CurrentActivity != null)
                {
                    // OpenSans-SemiBold is also what GlobalApp installs as the default MONOSPACE
                    // typeface.
                    openSansSemiBold = Typeface.CreateFromAsset(AppState.CurrentActivity.Assets, "fonts/OpenSans-SemiBold.ttf");
                }

                return openSansSemiBold;
            }
        }

    }
}
