/*
 * Registers the app's shared mobile services in a SimpleInjector container, so it must run before
 * the container is first resolved. Two SQLite stores under documentPath are registered as
 * singletons built on first resolve, along with a logger, a reflection mediator that resolves
 * handlers from the container, and an HTTP mediator built on them. It then registers the command
 * and query handlers found in the given assemblies.
 */
using System.Collections.Generic;
using System.Reflection;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Data;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Mobile.Common.Logger;
using Torvevik.Core.Mobile.Common.Mediator;
using Torvevik.Core.Mobile.Common.PlatformServices;
using SimpleInjector;
using SQLite.Net.Interop;

namespace Torvevik.Core.Mobile.Common.Configuration
{
    public static class CoreCommonConfiguration
    {
        public static void Configure(
            Container container,
            string apiUrl,
            string documentPath,
            SQLiteOpenFlags? sqliteFlags,
            IEnumerable<Assembly> assemblies
            )
        {
            // Both stores need ISQLitePlatform to be registered in the same container before they
            // are first resolved; null sqliteFlags opens with the connection's default flags.
            container.RegisterSingleton<ICacheContext>(() => new CacheContext(container.GetInstance<ISQLitePlatform>(), documentPath + "/cache.db", sqliteFlags));
            container.RegisterSingleton<IDbContext>(() => new DataContext(container.GetInstance<ISQLitePlatform>(), documentPath + "/data.db", sqliteFlags));
            container.RegisterSingleton<ILogger, RollingLogger>();

            // GetInstance is passed as a factory delegate, so handlers are resolved on each
            // dispatch rather than captured at registration.
            container.RegisterSingleton<IMediator>(
                () => new ReflectionMediator(container.GetInstance)
                );
            // IReachability and IAlertView must also be registered before the first resolve of
            // IHttpMediator.
            container.RegisterSingleton<IHttpMediator>(
                () => new HttpMediator(apiUrl, container.GetInstance<IReachability>(), container.GetInstance<IAlertView>(), container.GetInstance<IMediator>(), container.GetInstance<ILogger>())
                );

            container.Register(typeof(ICommandHandler<,>), assemblies);
            container.Register(typeof(ICommandHandler<>), assemblies);
            container.Register(typeof(IQueryHandler<,>), assemblies);
            // Fallback for any GetItemFromCacheQuery<T>: the open generic handler is closed on
            // demand for each T asked for. A conditional registration is refused while overriding
            // is allowed, so overriding is off for this one call.
            var allowOverriding = container.Options.AllowOverridingRegistrations;
            container.Options.AllowOverridingRegistrations = false;
            // The !c.Handled predicate applies this only when no handler scanned above already
            // serves that closed query type.
            container.RegisterConditional(typeof(IQueryHandler<,>), typeof(GetItemFromCacheQueryHandler<>), c => !c.Handled);
            container.Options.AllowOverridingRegistrations = allowOverriding;
        }
    }
}
