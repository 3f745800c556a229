/*
 * Two command handlers that post diagnostic data to the "diagnostic" endpoints through the API
 * service and block until the post and its callback finish. The info handler sends the request as
 * given and tracks an event in the callback. The logs handler first fills the request with the
 * stored user email and the current in-memory log, then shows a success alert and tracks only when
 * the result has no errors. Both return a new empty result, whatever the server replied.
 */
using System.Linq;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Common.Diagnostics;

namespace Spotter.Mobile.Core.Features.Diagnostics
{
    public class SendDiagnosticInfoCommandHandler : ICommandHandler<SendDiagnosticInfoCommand>
    {
		private readonly IApiService apiService;
		private readonly IAlertView alertView;

        public SendDiagnosticInfoCommandHandler(IApiService apiService, IAlertView alertView)
        {
			this.alertView = alertView;
			this.apiService = apiService;
        }

		public CommandResultBase Execute(SendDiagnosticInfoCommand request)
		{
			// Wait() makes Execute synchronous: the calling thread is held until the post task,
			// including this callback, completes.
			apiService.Post<CommandResultBase>("diagnostic/info", request, result =>
			{
				App.Logger.Track("Diagnostic Info Sent");
			}).Wait();

			return new CommandResultBase();
		}
	}

	public class SendDiagnosticLogsCommandHandler : ICommandHandler<SendDiagnosticLogsCommand>
	{
		private readonly IApiService apiService;
		private readonly IKeyValueStorageService storageService;
		private readonly IAlertView alertView;

		public SendDiagnosticLogsCommandHandler(IApiService apiService, IKeyValueStorageService storageService, IAlertView alertView)
		{
			this.storageService = storageService;
			this.alertView = alertView;
			this.apiService = apiService;
		}

		public CommandResultBase Execute(SendDiagnosticLogsCommand request)
		{
			// Looked up under the same storage key the logger reads for crash reports; if nothing
			// is stored, whatever GetByKey returns for a missing key is sent.
			request.UserEmail = storageService.GetByKey("UserEmailAddress");
			// Joins the logger's entries with "\n", so each entry becomes one line of the uploaded
			// text.
			request.Log = string.Join("\n", App.Logger.GetLog());

			apiService.Post<CommandResultBase>("diagnostic/logs", request, result =>
			{
				// Errors produce no alert and no tracking, and Execute still returns an empty
				// result.
				if (!result.HasErrors)
				{
					alertView.Show("Success", "Diagnostic logs have been sent to eForms successfully.", "OK");
					App.Logger.Track("Diagnostic Logs Sent");
				}

			}).Wait();

			return new CommandResultBase();
		}
	}
}
