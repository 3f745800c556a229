/*
 * Migration that copies each stored inspection's Modified value into SubmittedDate and saves it
 * through the mediator. All inspections are rewritten regardless of state, one awaited save at a
 * time. It returns true once the loop ends, including when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Torvevik.Core.Common.Commands;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Mediator;

namespace Spotter.Mobile.Core.Features.Migrations
{
    public class SetSubmittedDates : IMigration
    {
        #region Private Members

        private readonly IAsyncMediator mediator;
        #endregion

        #region Constructor

        public SetSubmittedDates()
        {
            this.mediator = App.Resolve<IAsyncMediator>();
        }
        #endregion

        #region Public Methods

        public async Task<bool> Migrate()
        {
            var inspections = mediator.Request<List<Inspection>>(new GetInspectionsQuery());
            foreach (var inspection in inspections)
            {
                // An existing SubmittedDate is overwritten by Modified, so running this again
                // copies the current Modified value.
                inspection.SubmittedDate = inspection.Modified;
                await mediator.ExecuteAsync(new SaveInspectionCommand(inspection, true));
            }

            return true;
        }
        public string MigrationId
        {
            get
            {
                return "c074ef03-6f73-4801-8a16-dab135bd0f92";
            }
        }
        #endregion
    }
}
