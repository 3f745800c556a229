/*
 * Saves the command's blob through the injected database context in one call, then returns an
 * empty CommandResultBase. Any exception from the save is not caught here, so it reaches the
 * caller.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Data;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Features.TextResponses;

namespace Spotter.Mobile.Core.Features.Inspections
{
	public class SaveInspectionBlobCommandHandler : ICommandHandler<SaveInspectionBlobCommand>
	{
		private readonly IDbContext context;
		public SaveInspectionBlobCommandHandler(IDbContext context)
		{
			this.context = context;
		}
		public CommandResultBase Execute(SaveInspectionBlobCommand request)
		{
			context.Save(request.InspectionBlob);
			request = null;
			return new CommandResultBase();
		}
	}
}
