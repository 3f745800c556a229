/*
 * Builds the app's SimpleInjector container and provides a helper that swaps Android's default
 * typefaces. Configure first lets later registrations replace earlier ones, then runs the shared
 * Android and core setup and registers this app's platform services on top. Only after every
 * registration does it resolve anything, because SimpleInjector locks a container on its first
 * resolve. FontsOverride loads a font asset and writes it into a static field of the Java Typeface
 * class by reflection, logging any failure.
 */
using System;
using Torvevik.Core.Common.Data.Logging;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Mobile.Common.Logger;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid.ApiClient;
using Torvevik.Core.Mobile.Droid.Configuration;
using SimpleInjector;
using SQLite.Net.Interop;
using Spotter.Mobile.Core.Configuration;
using Spotter.Mobile.Core.Features.Inspections.Syncing;
using Spotter.Mobile.Core.PlatformServices;
using Spotter.Mobile.Droid.Features.Images;
using Spotter.Mobile.Droid.PlatformServices;
using Environment = Torvevik.Core.Mobile.Common.PlatformServices.Environment;


namespace Spotter.Mobile.Droid.Configuration
{
    public static class IocConfiguration
    {
        public static Container Configure()
        {
            var container = new Container();

            // With this set, a later Register for a service already registered by the shared
            // configuration replaces it instead of throwing.
            container.Options.AllowOverridingRegistrations = true;

            // The SQLite flags open the database read-write, create it if missing, and serialize
            // access across threads.
            CoreAndroidConfiguration.Configure(container, AppSettings.ApiUrl,
                SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex,
                AppDomain.CurrentDomain.GetAssemblies());

            CoreIocConfiguration.Configure(container);

            container.Register<IFileProvider, FileProvider>();
            container.Register<IFirebaseLogger, FirebaseLogger>();
            container.Register<IConfirmableAlertView, AlertView>();
            container.Register<ILocationProvider, LocationProvider>();
            container.Register<IImageScalingService, ImageScalingService>();
            // Built by a delegate because the API URL is a string the container cannot auto-wire;
            // the other dependencies are pulled from the container whenever the delegate runs.
            container.Register<IApiService>(() => new RefreshingApiService(AppSettings.ApiUrl, container.GetInstance<IReachability>(), container.GetInstance<IAlertView>(),
                container.GetInstance<IMediator>(), container.GetInstance<ILogger>(), container.GetInstance<IKeyValueStorageService>()));

            // "Documents" is the folder name that PublicFileStorageService appends to the external
            // storage root.
            container.Register<IPublicFileStorageService>(() => new PublicFileStorageService("Documents"));


            // This is the first resolve, so no Register call may follow it.
            var reachability = container.GetInstance<IReachability>();
            reachability.Configure(AppSettings.ApiHost);

            // Resolved only for what its construction does; the instance is discarded.
            container.GetInstance<IInspectionSyncManager>();

            return container;
        }

    }


    public class FontsOverride
    {
        public static void SetDefaultFont(global::Android.Content.Context context, string staticTypefaceFieldName, string fontAssetName)
        {
            var typeface = global::Android.Graphics.Typeface.CreateFromAsset(context.Assets, fontAssetName);
            ReplaceFont(staticTypefaceFieldName, typeface);
        }

        protected static void ReplaceFont(string staticTypefaceFieldName, global::Android.Graphics.Typeface newTypeface)
        {
            try
            {
                // The field is looked up on the Java Typeface class and set with a null target
                // because it is static, so every later use of that default family gets the new
                // font.
                var StaticField = newTypeface.Class.GetDeclaredField(staticTypefaceFieldName);
                StaticField.Accessible = true;
                StaticField.Set(null, newTypeface);
            }
            catch (Exception ex)
            {
                // A failure only logs and leaves the default font as it was; GlobalApp calls this
                // after App.Configure, so the logger is ready.
                App.Logger.LogError(ex.Message);
            }
        }
    }
}
