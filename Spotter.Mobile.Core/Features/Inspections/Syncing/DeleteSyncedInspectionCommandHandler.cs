/*
 * Deletes an inspection on the server by sending a DELETE to inspection/{Id} and blocking until
 * the request finishes.
 */
namespace Spotter.Mobile.Core.Features.Inspections.Syncing
{
    using Torvevik.Core.Mobile.Common.Network;
    using Torvevik.Core.Common.Commands;

    public class DeleteSyncedInspectionCommand : ICommand
    {
        public int Id { get; set; }
    }

    public class DeleteSyncedInspectionCommandHandler : ICommandHandler<DeleteSyncedInspectionCommand>
    {
        private readonly IApiService apiService;

        public DeleteSyncedInspectionCommandHandler(IApiService apiService)
        {
            this.apiService = apiService;
        }

        public CommandResultBase Execute(DeleteSyncedInspectionCommand request)
        {
            // Wait() blocks the calling thread, and the typed response is not read.
            apiService.Delete<CommandResultBase>($"inspection/{request.Id}").Wait();
            
            // A new empty result is returned whatever the server replied, so callers never see
            // errors from this handler.
            return new CommandResultBase();
        }
    }
}
