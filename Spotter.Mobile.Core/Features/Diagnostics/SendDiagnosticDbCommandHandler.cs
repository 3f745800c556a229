/*
 * Uploads the app's local database file to the server for diagnostics. The handler tags the
 * request with the stored user email and reads "data.db" fully into memory. It posts the bytes as
 * a file and blocks until the reply arrives. It shows a success alert and logs a tracking event
 * only when the server reports no errors.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Common.Diagnostics;

namespace Spotter.Mobile.Core.Features.Diagnostics
{
    public class SendDiagnosticDbCommandHandler : ICommandHandler<SendDiagnosticDbCommand>
    {
        private readonly IApiService apiService;
        private readonly IKeyValueStorageService storageService;
        private readonly IAlertView alertView;
        private readonly IFileStorageService fileStorageService;

        public SendDiagnosticDbCommandHandler(IApiService apiService, IKeyValueStorageService storageService, IAlertView alertView, IFileStorageService fileStorageService)
        {
            this.fileStorageService = fileStorageService;
            this.storageService = storageService;
            this.alertView = alertView;
            this.apiService = apiService;
        }

        public CommandResultBase Execute(SendDiagnosticDbCommand request)
        {
            // Read from key/value storage; it may be null if no email was ever stored, and it is
            // sent as is.
            request.UserEmail = this.storageService.GetByKey("UserEmailAddress");

            // The using declaration keeps the stream open until the method returns, which is after
            // the upload has finished.
            using var stream = this.fileStorageService.Retrieve("data.db");
            // Sizing the buffer from Length requires a stream that reports its length. The whole
            // file is held in memory, once in the request and once as the upload payload argument.
            var bytes = new byte[stream.Length];
            // ReadExactly throws EndOfStreamException if the stream ends before the buffer is
            // filled, so a short read cannot pass silently.
            stream.ReadExactly(bytes, 0, bytes.Length);
            request.DbBytes = bytes;

            this.apiService.PostFile<CommandResultBase>("diagnostic/db", request, bytes, "data.db", result =>
            {
                // Nothing is shown on failure. The command below returns a plain result whatever
                // the server answered.
                if (!result.HasErrors)
                {
                    this.alertView.Show("Success", "Database has been sent to eForms successfully.", "OK");
                    App.Logger.Track("Diagnostic DB Sent");
                }
            }).Wait();

            request = null;
            return new CommandResultBase();
        }
    }
}
