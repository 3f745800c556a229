using SimpleInjector;
using Spotter.Mobile.Core.Features.Inspections.Syncing;
using Spotter.Mobile.Core.Features.Location;
using Spotter.Mobile.Core.Features.Logging;
using Spotter.Mobile.Core.Mediator;
using Spotter.Mobile.Core.Network;

namespace Spotter.Mobile.Core.Configuration
{
    public static class CoreIocConfiguration
    {
        /// <summary>
        /// Registers the core's own services; handlers are registered by the platform configuration.
        /// The shared instances are built by delegates, so they may hold platform services of any
        /// lifestyle. Also sets up the AutoMapper maps.
        /// </summary>
        public static void Configure(Container container)
        {
            container.RegisterSingleton<IAsyncMediator>(() => new AsyncMediator(container.GetInstance));
            container.RegisterSingleton<IInspectionSyncManager>(() => new InspectionSyncManager(
                container.GetInstance<IAsyncMediator>(),
                container.GetInstance<Torvevik.Core.Common.PubSub.IMessenger>(),
                container.GetInstance<Torvevik.Core.Mobile.Common.PlatformServices.IKeyValueStorageService>(),
                container.GetInstance<PlatformServices.IConfirmableAlertView>()));
            container.RegisterSingleton<LocationManager>(() => new LocationManager(
                container.GetInstance<PlatformServices.ILocationProvider>(),
                container.GetInstance<PlatformServices.IConfirmableAlertView>(),
                container.GetInstance<Torvevik.Core.Mobile.Common.PlatformServices.IKeyValueStorageService>()));
            // The platform registers the confirmable alert, which serves plain alerts as well.
            container.Register<Torvevik.Core.Mobile.Common.PlatformServices.IAlertView>(() => container.GetInstance<PlatformServices.IConfirmableAlertView>());
            container.Register<IRollingInsightsLogger, RollingInsightsLogger>();
            container.Register<WebClient>();

            AutoMapperConfiguration.Configure();
        }
    }
}
