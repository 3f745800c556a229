/*
 * Migration that assigns every stored inspection blob to the current user. It needs the app to be
 * online and logged in, fetches users with the stored API key, takes the first one, and saves that
 * user's id to storage and to App.UserId. It then sets UserId on each blob and saves the blobs one
 * at a time. It returns false without touching blobs when offline, logged out or no user comes
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Common.Users;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Mediator;

namespace Spotter.Mobile.Core.Features.Migrations
{
    public class RelateInspectionsToUser : IMigration
    {
        #region Private Members

        private readonly IAsyncMediator mediator;
        private readonly IKeyValueStorageService storageService;

        #endregion

        #region Constructor

        public RelateInspectionsToUser()
        {
            this.mediator = App.Resolve<IAsyncMediator>();
            this.storageService = App.Resolve<IKeyValueStorageService>();
        }

        #endregion

        #region Public Methods

        public async Task<bool> Migrate()
        {
            if (!App.IsOnline)
                return false;

            if (!App.IsLoggedIn())
                return false;

            var apiKey = storageService.GetByKey("ApiKey");
            var users = new List<UserDto>();

            // The callback replaces the empty list; if it never runs, users stays empty and the
            // method returns false.
            await mediator.RequestAsync<List<UserDto>>(new GetUsersQuery { ApiKey = apiKey }, usersResponse =>
            {
                users = usersResponse;
            });

            var user = users.FirstOrDefault();
            if (user == null)
                return false;

            // The id is saved before any blob changes, so an exception in the loop leaves the id
            // stored while only some blobs are updated.
            storageService.Store("UserId", user.Id.ToString());
            App.UserId = user.Id;

            // Blobs are fetched with the synchronous Request, but each save is awaited before the
            // next starts.
            var inspectionBlobs = mediator.Request<List<InspectionBlob>>(new GetInspectionBlobsQuery());
            foreach (var inspectionBlob in inspectionBlobs)
            {
                inspectionBlob.UserId = user.Id;
                await mediator.ExecuteAsync(new SaveInspectionBlobCommand(inspectionBlob));
            }

            return true;
        }
        public string MigrationId
        {
            get
            {
                return "241646d3-b935-4edc-a633-c6022253bfea";
            }
        }

        #endregion
    }
}
