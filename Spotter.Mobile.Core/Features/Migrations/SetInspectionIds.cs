/*
 * Migration that sets Id to 0 on every inspection in the InProgress state and saves each one again
 * through the mediator, one awaited save at a time. Inspections in any other state are left as
 * they are. It returns true once the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvevik.Core.Common.Commands;
using Spotter.Common.Inspections;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Mediator;

namespace Spotter.Mobile.Core.Features.Migrations
{
    public class SetInspectionIds : IMigration
    {
        #region Private Members

        private readonly IAsyncMediator mediator;
        #endregion

        #region Constructor

        public SetInspectionIds()
        {
            this.mediator = App.Resolve<IAsyncMediator>();
        }
        #endregion

        #region Public Methods

        public async Task<bool> Migrate()
        {
            // Where is deferred: the filter runs over the already fetched list as the loop
            // enumerates it.
            var inspections = mediator.Request<List<Inspection>>(new Spotter.Mobile.Core.Features.Inspections.GetInspectionsQuery())
                .Where(x => x.State == InspectionState.InProgress);

            foreach (var inspection in inspections)
            {
                inspection.Id = 0;
                // Saves with the second argument true, as the other inspection migrations do.
                await mediator.ExecuteAsync(new Spotter.Mobile.Core.Features.Inspections.SaveInspectionCommand(inspection, true));
            }

            return true;
        }
        public string MigrationId
        {
            get
            {
                return "7120e7ae-633a-4dfa-98dc-c467175cb4ca";
            }
        }
        #endregion
    }
}
