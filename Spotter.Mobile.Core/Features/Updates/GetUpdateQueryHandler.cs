/*
 * Fetches the active update for this platform and mirrors it into the local Update table. Offline
 * it returns null and leaves the table untouched. Online it blocks on the API call and keeps the
 * first returned update. It then saves that update and deletes every other local row by Id, or
 * deletes all local rows if none came back. The stored rows are only written here, never read back
 * as the result.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Data;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Mobile.Common.Network;
using Spotter.Common.Updates;

namespace Spotter.Mobile.Core.Features.Updates
{
    public class GetUpdateQueryHandler : IQueryHandler<GetUpdateQuery, Update>
    {
        private readonly IDbContext context;
        private readonly IApiService apiService;
        private readonly ICommandHandler<SaveUpdateCommand, Update> saveUpdateCommandHandler;
        private readonly ICommandHandler<DeleteUpdateCommand> deleteUpdateCommandHandler;

        public GetUpdateQueryHandler(
            IDbContext context, 
            IApiService apiService, 
            ICommandHandler<SaveUpdateCommand, Update> saveUpdateCommandHandler,
            ICommandHandler<DeleteUpdateCommand> deleteUpdateCommandHandler)
        {
            this.apiService = apiService;
            this.context = context;
            this.saveUpdateCommandHandler = saveUpdateCommandHandler;
            this.deleteUpdateCommandHandler = deleteUpdateCommandHandler;
        }

        public Update Execute(GetUpdateQuery request)
        {
            Update update = null;

            // Being offline therefore looks the same to callers as "no update available".
            if (!App.IsOnline)
                return update;

            // Only the first item of the response is used. If the callback never runs or the list
            // is empty, update stays null and the else branch clears all local rows.
            this.apiService.Get<List<UpdateDto>>(string.Format("update?GetOnlyActive=true&PlatformName={0}", App.Platform), result =>
            {
                var updateDto = result.FirstOrDefault();
                if (updateDto != null)
                {
                    update = Mapper.Map<Update>(updateDto);
                }
            }).Wait();

            var updates = this.context.Set<Update>();
            if (update != null)
            {
                // there is an update availble from the server.

                // update local database to reflect
                this.saveUpdateCommandHandler.Execute(new SaveUpdateCommand {Update = update});

                // Delete local updates other than the one from the server
                var deletedUpdates = updates.Where(x => x.Id != update.Id).ToList();
                foreach (var item in deletedUpdates)
                {
                    this.deleteUpdateCommandHandler.Execute(new DeleteUpdateCommand { Id = item.Id });
                }
            }
            else
            {
                // No update is available from the server.

                // remove local database updates
                foreach (var item in updates)
                {
                    // Each Id comes from the local table itself, so the Single lookup in the
                    // delete handler finds exactly that row.
                    this.deleteUpdateCommandHandler.Execute(new DeleteUpdateCommand { Id = item.Id });
                }
            }

            return update;
        }
    }  
}
