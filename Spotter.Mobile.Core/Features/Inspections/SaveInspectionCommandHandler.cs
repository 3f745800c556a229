/*
 * Upserts an inspection as a JSON blob keyed by its LocalId. It finds the first blob row with that
 * id, or creates one for the current user, then serializes the inspection into it and saves.
 */
using System.Linq;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Data;
using Spotter.Common.Data.FormData;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Features.TextResponses;

namespace Spotter.Mobile.Core.Features.Inspections
{
	public class SaveInspectionCommandHandler : ICommandHandler<SaveInspectionCommand>
	{
		private readonly IDbContext context;
		public SaveInspectionCommandHandler(IDbContext context)
		{
			this.context = context;
		}
		public CommandResultBase Execute(SaveInspectionCommand request)
		{
			var inspectionBlob = context.Set<InspectionBlob>().FirstOrDefault(x => x.InspectionId == request.Inspection.LocalId);
			// A new row gets no Modified stamp. An existing row gets UtcNow only when SetModified
			// is true.
			if (inspectionBlob == null) {
				inspectionBlob = new InspectionBlob
				{
					InspectionId = request.Inspection.LocalId,
					Inspection = request.Inspection,
					UserId = App.UserId,
				};
			} else if (request.SetModified) {
				request.Inspection.Modified = System.DateTime.UtcNow;
			}
			// Serializes after the stamp is set, so the stored JSON includes the new Modified
			// time.
			inspectionBlob.Inspection = request.Inspection;
			context.Save(inspectionBlob);
			request = null;
			inspectionBlob = null;
			return new CommandResultBase();
		}
	}
}
