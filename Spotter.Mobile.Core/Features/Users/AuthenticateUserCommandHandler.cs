/*
 * Posts the authentication request and waits for the reply. On success it writes the returned
 * user's key, name and email into key-value storage, along with the entered credentials, a
 * one-hour expiry time and the roles as JSON. A first login also records the user id. The user, or
 * null when no user came back, is wrapped as the command result.
 */
using System;
using System.IO;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.IoC;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Newtonsoft.Json;
using Spotter.Common.Authentication;
using Spotter.Common.Users;
using Microsoft.AppCenter.Analytics;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Mediator;
using Spotter.Mobile.Core.Features.PEVaults;
using Torvevik.Core.Mobile.Common.Features.Caching;

namespace Spotter.Mobile.Core.Features.Users
{
    public class AuthenticateUserCommandHandler : ICommandHandler<AuthenticateUserCommand, ApiUserDto>
    {
        private readonly IApiService apiService;
        private readonly IKeyValueStorageService storageService;
        private readonly IAsyncMediator mediator;

        public AuthenticateUserCommandHandler(IApiService apiService, IKeyValueStorageService storageService, IAsyncMediator mediator)
        {
            this.mediator = mediator;
            this.storageService = storageService;
            this.apiService = apiService;
        }

        public CommandResultBase<ApiUserDto> Execute(AuthenticateUserCommand request)
        {
            ApiUserDto user = null;
            // Wait blocks until the post completes. user stays null unless the callback runs, and
            // that null decides whether anything is stored below.
            apiService.Post<ApiUserDto>("authenticate", request, result =>
            {
                user = result;

            }).Wait();

            if (user != null)
            {
                storageService.Store("ApiKey", user.ApiKey);
                storageService.Store("UserEmailAddress", user.EmailAddress);
                storageService.Store("UserName", user.Name);
                // PEUserEmailAddress comes from the request as typed, while UserEmailAddress comes
                // from the server's user record, so the two can differ.
                storageService.Store("PEUserEmailAddress", request.EmailAddress);
                storageService.Store("Password", request.Password);
                // The expiry is local time plus one hour, stored through DateTime.ToString, so its
                // text format follows the current culture.
                storageService.Store("APIKeyTimeOut", DateTime.Now.AddHours(1).ToString());

                // A refresh leaves the previously stored UserId and App.UserId untouched; only a
                // fresh login sets them.
                if (!request.IsRefresh)
                {
                    storageService.Store("UserId", user.Id.ToString());
                    App.UserId = user.Id;
                }

                // Newtonsoft serializes Roles to JSON text, so a list of roles is stored as a JSON
                // array string under UserRoles.
                string roles = "";
                using (StringWriter sw = new StringWriter())
                {
                    using (JsonTextWriter writer = new JsonTextWriter(sw))
                    {
                        var ser = new Newtonsoft.Json.JsonSerializer();
                        ser.Serialize(writer, user.Roles);
                        writer.Close();
                    }
                    roles = sw.ToString();
                }

                storageService.Store("UserRoles", roles);
            }

            // This line is reached whether or not authentication produced a user, so the result
            // may wrap null.
            return user.AsResult();
        }
    }
}
