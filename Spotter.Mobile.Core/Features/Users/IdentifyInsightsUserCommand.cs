/*
 * Reads the stored user id, name and email and sends one analytics event with them as properties.
 * The values are those written to storage at login, so this must run after authentication to carry
 * real data.
 */
using System.Collections.Generic;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Microsoft.AppCenter.Analytics;

namespace Spotter.Mobile.Core.Features.Users
{
    /// <summary>
    /// Carries no data; the handler takes everything it needs from key-value storage.
    /// </summary>
    public class IdentifyInsightsUserCommand : ICommand
    {

    }

    public class IdentifyInsightsUserCommandHandler : ICommandHandler<IdentifyInsightsUserCommand>
    {
        private readonly IKeyValueStorageService storageService;

        public IdentifyInsightsUserCommandHandler(IKeyValueStorageService storageService)
        {
            this.storageService = storageService;
        }

        public CommandResultBase Execute(IdentifyInsightsUserCommand request)
        {
            var userId = storageService.GetByKey("UserId");
            var userName = storageService.GetByKey("UserName");
            var userEmailAddress = storageService.GetByKey("UserEmailAddress");

            var properties = new Dictionary<string, string> {
            {"UserID", userId },
            {"UserName", userName },
            {"Email", userEmailAddress}
            };

            // The event name is the email address itself, so each user produces a differently
            // named event.
            Analytics.TrackEvent(userEmailAddress, properties);

            return new CommandResultBase();
        }
    }
}
