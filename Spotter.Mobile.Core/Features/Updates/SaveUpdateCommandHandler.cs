/*
 * Writes an Update to the local database through IDbContext.Save, then returns the same instance
 * wrapped as the result.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Data;
using Spotter.Mobile.Core.Extensions;

namespace Spotter.Mobile.Core.Features.Updates
{
    public class SaveUpdateCommandHandler : ICommandHandler<SaveUpdateCommand, Update>
    {
        private readonly IDbContext context;

        public SaveUpdateCommandHandler(IDbContext context)
        {
            this.context = context;
        }

        public CommandResultBase<Update> Execute(SaveUpdateCommand request)
        {
            var update = request.Update;

            this.context.Save(update);

            return update.AsResult();
        }
    }
}
