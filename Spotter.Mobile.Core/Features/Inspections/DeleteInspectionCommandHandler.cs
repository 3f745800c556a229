/*
 * Deletes an inspection from local storage by removing each InspectionBlob row whose InspectionId
 * equals the inspection's LocalId. It always returns a plain success result.
 */
using System.Linq;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Data;

namespace Spotter.Mobile.Core.Features.Inspections
{
    public class DeleteInspectionCommandHandler : ICommandHandler<DeleteInspectionCommand>
    {
        private readonly IDbContext context;

        public DeleteInspectionCommandHandler(IDbContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Deletes every row stored under the inspection's LocalId.
        /// </summary>
        public CommandResultBase Execute(DeleteInspectionCommand request)
        {
            var localId = request.Inspection.LocalId;
            // ToList loads the matching rows before any is deleted, so the query is not enumerated
            // while rows are removed; no match deletes nothing.
            foreach (var inspectionBlob in context.Set<InspectionBlob>().Where(x => x.InspectionId == localId).ToList())
            {
                context.Delete(inspectionBlob);
            }

            return new CommandResultBase();
        }
    }
}
