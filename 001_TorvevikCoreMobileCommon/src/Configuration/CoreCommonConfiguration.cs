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
using SimpleInjector.Extensions;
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
            // Cache and data live in separate files under documentPath, so the cache can be
            // dropped without touching app data. A null sqliteFlags uses the SQLite.Net default
            // open flags.
            container.RegisterSingle<ICacheContext>(() => new CacheContext(container.GetInstance<ISQLitePlatform>(), documentPath + "/cache.db", sqliteFlags));
            container.RegisterSingle<IDbContext>(() => new DataContext(container.GetInstance<ISQLitePlatform>(), documentPath + "/data.db", sqliteFlags));
            container.RegisterSingle<ILogger, RollingLogger>();

            // The mediator resolves handlers through the container, so handler types must be
            // registered below before any request runs.
            container.RegisterSingle<IMediator>(
                () => new ReflectionMediator(container.GetInstance)
                );
            container.RegisterSingle<IHttpMediator>(
                () => new HttpMediator(apiUrl, container.GetInstance<IReachability>(), container.GetInstance<IAlertView>(), container.GetInstance<IMediator>(), container.GetInstance<ILogger>())
                );

            // Each concrete handler found in the given assemblies is registered for its closed
            // interface.
            container.RegisterManyForOpenGeneric(typeof(ICommandHandler<,>), assemblies);
            container.RegisterManyForOpenGeneric(typeof(ICommandHandler<>), assemblies);
            container.RegisterManyForOpenGeneric(typeof(IQueryHandler<,>), assemblies);
            // Fallback for any GetItemFromCacheQuery<T>: the open generic handler is closed on
            // demand for each T asked for.
            container.RegisterOpenGeneric(typeof(IQueryHandler<,>), typeof(GetItemFromCacheQueryHandler<>));
        }
    }
}
