/*
 * Deletes one locally stored Update row chosen by Id.
 */
using System.Linq;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Data;

namespace Spotter.Mobile.Core.Features.Updates
{
    public class DeleteUpdateCommandHandler : ICommandHandler<DeleteUpdateCommand>
    {
        private readonly IDbContext context;

        public DeleteUpdateCommandHandler(IDbContext context)
        {
            this.context = context;
        }

        public CommandResultBase Execute(DeleteUpdateCommand request)
        {
            // Single throws InvalidOperationException when no row or more than one row has this
            // Id, so the Id must exist locally.
            var update = context.Set<Update>().Single(x => x.Id == request.Id);
            context.Delete(update);

            return new CommandResultBase();
        }
    }
}
