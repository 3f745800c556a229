/*
 * Posts a forgot-password request and waits for it. The post succeeded only if its callback ran.
 * Failure returns an error against the EmailAddress field, and success shows a confirmation alert
 * and returns an empty result.
 */
namespace Spotter.Mobile.Core.Features.Users
{
    using Torvevik.Core.Common.Commands;
    using Torvevik.Core.Common.IoC;
    using Torvevik.Core.Mobile.Common.Network;
    using Torvevik.Core.Mobile.Common.PlatformServices;

    using Spotter.Common.Authentication;
    using Spotter.Mobile.Core.Extensions;

    public class ForgotPasswordCommandHandler : ICommandHandler<ForgotPasswordCommand>
    {
        private readonly IApiService apiService;
        private readonly IAlertView alertView;

        public ForgotPasswordCommandHandler(IApiService apiService, IAlertView alertView)
        {
            this.apiService = apiService;
            this.alertView = alertView;
        }

        public CommandResultBase Execute(ForgotPasswordCommand request)
        {
            // result stays null unless the callback runs, so null after the Wait is the failure
            // signal.
            CommandResultBase result = null;
            this.apiService.Post<ForgotPasswordCommand>("authenticate/forgotpassword", request,
                x =>
                    {
                        result = new CommandResultBase();
                    }).Wait();


            if (result == null)
            {
                // Every failure, whatever its cause, is reported as an unknown email address
                // attached to the EmailAddress field.
                return request.HasError("EmailAddress", "A user with this email address could not be found", null);
            }
            else
            {
                // The alert is shown before returning, so the caller receives the result only
                // after Show is called.
                var msg = $"An email has been sent to {request.EmailAddress} with instructions for changing your password";
                this.alertView.Show("Success", msg, "OK");

                return result;
            }



        }
    }
}
