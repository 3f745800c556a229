/*
 * Migration that loads all stored inspections, sets InspectionOnDevice to true on each and saves
 * them back through the mediator, awaiting each save before the next. Every inspection is
 * rewritten, whatever its state. It returns true after the loop, including when there are no
 * inspections.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Torvevik.Core.Common.Commands;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Mediator;

namespace Spotter.Mobile.Core.Features.Migrations
{
    public class SetInspectionsOnDeviceFlag : IMigration
    {
        #region Private Members

        private readonly IAsyncMediator mediator;

        #endregion

        #region Constructor

        public SetInspectionsOnDeviceFlag()
        {
            this.mediator = App.Resolve<IAsyncMediator>();
        }

        #endregion

        #region Public Methods

        public async Task<bool> Migrate()
        {
            // The inspection list is fetched synchronously; only the saves are awaited.
            var inspections = mediator.Request<List<Inspection>>(new GetInspectionsQuery());
            foreach (var inspection in inspections)
            {
                inspection.InspectionOnDevice = true;
                await mediator.ExecuteAsync(new SaveInspectionCommand(inspection, true));
            }

            return true;
        }
        public string MigrationId
        {
            get
            {
                return "b9542871-4e13-484d-b484-c0c90b310b4c";
            }
        }

        #endregion
    }
}
