/*
 * Sets up dependency injection for the Android app. The container is published through AppState
 * for code that cannot take constructor injection, Android services are registered as singletons
 * or per resolve, and the shared configuration finishes the setup.
 */
using System.Collections.Generic;
using System.Reflection;
using SimpleInjector;
using SQLite.Net.Interop;
using SQLite.Net.Platform.XamarinAndroid;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Common.Configuration;
using Torvevik.Core.Mobile.Common.Logger;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid.ApiClient;
using Torvevik.Core.Mobile.Droid.PlatformServices;

namespace Torvevik.Core.Mobile.Droid.Configuration
{
    public static class CoreAndroidConfiguration
    {
        /// <summary>
        /// Registers the Android platform services, then the common ones. The databases live in
        /// the file storage folder, so the file service can read them back.
        /// </summary>
        public static void Configure(Container container, string apiUrl, SQLiteOpenFlags? sqliteFlags, IEnumerable<Assembly> assemblies)
        {
            // This is set before anything resolves, since CoreActivity.Subscribe reads the
            // messenger from this container.
            AppState.Container = container;

            container.RegisterSingleton<IMessenger, Messenger>();
            container.RegisterSingleton<IReachability>(() => new Reachability(container.GetInstance<IMessenger>()));
            container.RegisterSingleton<IKeyValueStorageService, KeyValueStorageService>();
            // Register without Singleton gives a new FileStorageService on every resolve.
            container.Register<IFileStorageService, FileStorageService>();
            container.RegisterSingleton<ISQLitePlatform, SQLitePlatformAndroid>();
            // A new service is built on each resolve. IAlertView, IMediator and ILogger are looked
            // up only then, so they may be registered later.
            container.Register<IApiService>(() => new KeyedApiService(apiUrl, container.GetInstance<IReachability>(), container.GetInstance<IAlertView>(),
                container.GetInstance<IMediator>(), container.GetInstance<ILogger>(), container.GetInstance<IKeyValueStorageService>()));

            // A throwaway FileStorageService supplies the database folder.
            CoreCommonConfiguration.Configure(container, apiUrl, new FileStorageService().StorageDirectory, sqliteFlags, assemblies);
        }
    }
}
