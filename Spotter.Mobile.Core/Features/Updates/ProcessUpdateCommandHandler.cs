/*
 * Decides whether an update should be offered by running GetUpdateQuery and comparing the running
 * version with the returned update's version.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Queries;
using Spotter.Mobile.Core.Extensions;

namespace Spotter.Mobile.Core.Features.Updates
{
    public class ProcessUpdateCommandHandler : ICommandHandler<ProcessUpdateCommand, UpdateStatus>
    {
        private readonly IQueryHandler<GetUpdateQuery, Update> getUpdatesQueryHandler;

        public ProcessUpdateCommandHandler(IQueryHandler<GetUpdateQuery, Update> getUpdatesQueryHandler)
        {
            this.getUpdatesQueryHandler = getUpdatesQueryHandler;
        }

        public CommandResultBase<UpdateStatus> Execute(ProcessUpdateCommand request)
        {
            Update update = getUpdatesQueryHandler.Execute(new GetUpdateQuery());

            // With no update, or when offline, it returns a default status: both flags false and
            // Update null.
            if (update == null)
                return new UpdateStatus().AsResult();

            // This is a plain string inequality, not a version ordering. "1.10" against "1.2"
            // counts as available, and so does a server version older than the current one or the
            // same version formatted differently.
            var updateAvailable = request.CurrentVersion != update.Version;

            var status = new UpdateStatus
                {
                    UpdateAvailable = updateAvailable,
                    ForceUpdate = update.ForceUpdate,
                    Update = update
                };

            return status.AsResult();
        }
    }
}
