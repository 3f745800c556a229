/*
 * Migration that stores "True" under the two route header keys so those headers start expanded.
 * Storage is resolved from the app container at construction. Migrate never awaits, so its task is
 * already complete when returned.
 */
using System.Threading.Tasks;
using Torvevik.Core.Mobile.Common.PlatformServices;

namespace Spotter.Mobile.Core.Features.Migrations
{
    public class InitializeRouteHeaderExpansionDefaults : IMigration
    {
        #region Private Members

        private readonly IKeyValueStorageService storageService;

        #endregion

        #region Constructor

        public InitializeRouteHeaderExpansionDefaults()
        {
            this.storageService = App.Resolve<IKeyValueStorageService>();
        }

        #endregion

        #region Public Methods

        public async Task<bool> Migrate()
        {
            // Values are written as bool.ToString(), i.e. "True".
            storageService.Store("HeaderRoutedtoMeExpanded", true.ToString());
            storageService.Store("HeaderEnRouteExpanded", true.ToString());

            return true;
        }
        public string MigrationId
        {
            get
            {
                return "8cbf3683-26e0-4b17-83eb-28db17610ee9";
            }
        }
        #endregion
    }
}
