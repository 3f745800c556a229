/*
 * Migration that stores "True" under three header-expanded keys so those list headers start
 * expanded. Storage is resolved from the app container when the object is built. Migrate has no
 * await, so it finishes synchronously and returns true unless storage throws.
 */
using System.Threading.Tasks;
using Torvevik.Core.Mobile.Common.PlatformServices;

namespace Spotter.Mobile.Core.Features.Migrations
{
    public class InitializeHeaderExpansionDefaults : IMigration
    {
        #region Private Members

        private readonly IKeyValueStorageService storageService;

        #endregion

        #region Constructor

        public InitializeHeaderExpansionDefaults()
        {
            this.storageService = App.Resolve<IKeyValueStorageService>();
        }

        #endregion

        #region Public Methods

        public async Task<bool> Migrate()
        {
            // bool.ToString() yields "True" with a capital T, so readers of these keys see that
            // exact text.
            storageService.Store("HeaderInProgressExpanded", true.ToString());
            storageService.Store("HeaderSubmittedExpanded", true.ToString());
            storageService.Store("HeaderSyncedExpanded", true.ToString());

            return true;
        }
        public string MigrationId
        {
            get
            {
                // Fixed identifier returned for this migration.
                return "f450bbf6-485a-45ae-8eea-8a17baebf737";
            }
        }

        #endregion
    }
}
