/*
 * Downloads an inspection's PDF report, saves it to public storage, records the path on the
 * inspection and persists the inspection. The handler posts a FetchReportCommand to
 * inspection/report and blocks until the call finishes. The callback writes the bytes to a stream,
 * saves it under the PDFs directory and runs SaveInspectionCommand. Afterwards it publishes a
 * progress message and adds a validation error if the callback did not set success. It publishes a
 * completion message only for report-only jobs.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Common.Validation;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Mobile.Common.Network;
using Spotter.Common.Reporting;
using Spotter.Mobile.Core.PlatformServices;

namespace Spotter.Mobile.Core.Features.Inspections.Syncing
{
    /// <summary>
    /// Wraps the whole sync job, so the handler gets the inspection, the PE flag and the
    /// cancellation token from one object.
    /// </summary>
    public class DownloadInspectionReportCommand : ICommand
    {
        public DownloadInspectionReportCommand(InspectionSync inspectionSync)
        {
            InspectionSync = inspectionSync;
        }

        public InspectionSync InspectionSync { get; set; }
    }

    public class SaveInspectionReportCommandHandler : ICommandHandler<DownloadInspectionReportCommand>
    {
        private readonly IMessenger messenger;

        private readonly IApiService apiService;
        private readonly IPublicFileStorageService publicFileStorageService;
        private readonly ICommandHandler<SaveInspectionCommand> saveInspectionHandler;

        public SaveInspectionReportCommandHandler(
            IApiService apiService,
            IPublicFileStorageService publicFileStorageService,
            ICommandHandler<SaveInspectionCommand> saveInspectionHandler,
            IMessenger messenger
        )
        {
            this.messenger = messenger;
            this.saveInspectionHandler = saveInspectionHandler;
            this.publicFileStorageService = publicFileStorageService;
            this.apiService = apiService;
        }

        public CommandResultBase Execute(DownloadInspectionReportCommand request)
        {
            var inspection = request.InspectionSync.Inspection;
            // Only the callback sets this to true, so it decides whether an error is added below.
            var success = false;
            var result = new CommandResultBase();

            // The numeric Id, the Guid and the SyncToPE flag all travel in the request body.
            var command = new FetchReportCommand
            {
                InspectionId = inspection.Id,
                SyncToPE = request.InspectionSync.SyncToPE,
                InspectionGuid = inspection.InspectionGuid
            };

            // The callback runs only on a successful response, so success stays false on failure;
            // a cancellation throws.
            apiService.Post<byte[]>("inspection/report", command, (r) =>
            {
                var ms = new System.IO.MemoryStream();
                ms.Write(r, 0, r.Length);
                // Rewinding to 0 lets Save read the bytes just written; left at the end, the
                // stream would read as empty.
                ms.Position = 0;

                // Id 42 with Name "Roof" gives the file name "42 - Roof.pdf". The path Save
                // returns is stored on the inspection before that is persisted.
                inspection.ReportPath = publicFileStorageService.Save(ms, FileDirectories.PDFs,
                    $"{inspection.Id} - {inspection.Name}.pdf");

                // Runs after ReportPath is set, so the saved inspection carries the new path.
                saveInspectionHandler.Execute(new SaveInspectionCommand(request.InspectionSync.Inspection, false));

                ms.Dispose();

                success = true;
            }, CacheRetrievalOption.None, null, request.InspectionSync.CancellationTokenSource.Token).Wait();

            // Published on success and failure alike, so listeners hear about the job either way.
            messenger.Publish(new InspectionSyncProgressMessage(request.InspectionSync));

            if (!success)
            {
                result.Errors.Add(new ValidationError("Report",
                    "Error fetching report. Please try again later.", "", ""));
            }

            // Report-only jobs end here; jobs whose item is Inspection get no completion message
            // from this handler.
            if (request.InspectionSync.SyncItem == SyncItem.Report)
            {
                messenger.Publish(new InspectionSyncCompleteMessage(request.InspectionSync));
            }

            // Errors hold one entry when the download failed and none when it succeeded.
            return result;
        }
    }
}
