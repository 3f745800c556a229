/*
 * Downloads an inspection's question tree and then its media files to the device, publishing
 * progress as it goes. Execute runs the steps in a fixed order. GetInspectionTree replaces the
 * Inspection held by the shared inspectionSync field. DownloadInspectionMedia then walks that
 * inspection's unsynced media. CheckForCompleteness finishes the inspection only when every media
 * item is synced.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using AutoMapper;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Common.Validation;
using Torvevik.Core.Mobile.Common.Commands;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Common.Inspections;
using Spotter.Common.Questions;
using Spotter.Contracts;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.QuestionMedia;
using System.Linq;
using Spotter.Mobile.Core.Network;

namespace Spotter.Mobile.Core.Features.Inspections.Syncing {
    //download
    public class DownloadInspectionTreeCommandHandler : ICommandHandler<DownloadInspectionTreeCommand,Inspection> {
        private readonly IAlertView alertView;
        private readonly IApiService apiService;
        private readonly IFileStorageService fileStorageService;
        private readonly IMessenger messenger;
        private readonly IInspectionSyncManager syncManager;
        private readonly WebClient webClient;
        private readonly ICommandHandler<SaveInspectionCommand> saveInspectionCommandHandler;
        /// <summary>
        /// Set at the start of each Execute and read by every step and callback, so Execute calls
        /// on one instance must not overlap.
        /// </summary>
        private InspectionSync inspectionSync;

        public DownloadInspectionTreeCommandHandler(IApiService apiService, IAlertView alertView, IFileStorageService fileStorageService,
            WebClient webClient, IMessenger messenger, IInspectionSyncManager syncManager, ICommandHandler<SaveInspectionCommand> saveInspectionCommandHandler) {
            this.webClient = webClient;
            this.fileStorageService = fileStorageService;
            this.alertView = alertView;
            this.saveInspectionCommandHandler = saveInspectionCommandHandler;
            this.apiService = apiService;
            this.syncManager = syncManager;
            this.messenger = messenger;
        }

        /// <summary>
        /// When offline, this fails with an alert and a validation error. Otherwise it returns the
        /// tree even if media downloads stop early.
        /// </summary>
        public CommandResultBase<Inspection> Execute(DownloadInspectionTreeCommand request) {
            inspectionSync = request.InspectionSync;

            if (!App.IsOnline) {
                var fail = new CommandResultBase<Inspection>();
                alertView.ShowError("Can not download this inspection while offline.", "OK");
                fail.Errors.Add(new ValidationError("Inspection", "Can not download this inspection while offline.", null, null));
                return fail;
            }

            // The tree must come first because the media steps read their list from
            // inspectionSync.Inspection, which this call replaces.
            var newTree = GetInspectionTree();
            DownloadInspectionMedia().Wait();
            CheckForCompleteness();
            messenger.Publish(new InspectionSyncCompleteMessage(request.InspectionSync));

            return newTree.AsResult();
        }

        private Inspection GetInspectionTree() {
            // An inspection already on the device is returned unchanged, so no progress totals are
            // added and its state is kept.
            if (inspectionSync.Inspection.InspectionOnDevice) {
                //We are here by user intervention - dont re-download our stuff
                return inspectionSync.Inspection;
            }

            Inspection inspection = null;
            // Captured before the replacement so an existing report path survives when the fetched
            // tree maps to an empty one.
            var reportUrl = inspectionSync.Inspection.ReportPath;
            var endpoint =
                $"inspection/tree?inspectionId={inspectionSync.Inspection.Id}&HideUnansweredQuestions=true";
            // The response is handled in the callback, and Wait blocks until it finishes, so
            // inspection is set before UpdateProgress and the return.
            this.apiService.Get<InspectionContract>(endpoint,
                result => {
                    inspection = Mapper.Map<Inspection>(result);
                    inspection.InspectionOnDevice = true;
                    inspection.LocalId = inspectionSync.Inspection.LocalId;
                    inspection.State = InspectionState.Downloading;
                    if(!string.IsNullOrEmpty(reportUrl)) {//May be null for some reason
                        inspection.ReportPath = reportUrl;
                    }

                    var media = inspection.AllMedia();
                    // Counts are added, not assigned: for a tree with 5 media, both the
                    // per-inspection and the overall totals grow by 5.
                    inspectionSync.SyncProgress.DownloadTotal += media.Count();
                    syncManager.CurrentSyncProgress.DownloadTotal += media.Count();
                    inspectionSync.SyncingTitle = media.FirstOrDefault().GetTitle(inspection, $"media #1 for \"{inspection.Name}\"");
                    inspectionSync.Inspection = inspection;
                    //Always save result locally
                    saveInspectionCommandHandler.Execute(new SaveInspectionCommand(inspection, false));
                }, CacheRetrievalOption.None, null, inspectionSync.CancellationTokenSource.Token).Wait();
                
            UpdateProgress();

            return inspection;
        }

        private async Task DownloadInspectionMedia() {
            // Already synced items are skipped, so a rerun after an interrupted sync fetches only
            // what is left.
            var mediaToDownload = inspectionSync.Inspection.AllMedia().Where(x => !x.IsSynced).ToList();
            for (var mediaIndex = 0; mediaIndex < mediaToDownload.Count; mediaIndex++) {
                var media = mediaToDownload[mediaIndex];
                inspectionSync.SyncingTitle = media.GetTitle(inspectionSync.Inspection, $"media #{mediaIndex + 2} for \"{inspectionSync.Inspection.Name}\"");
                
                // For a Photo whose FilePath ends in "abc", the stored name becomes "abc.jpg".
                // Other media types get no extension.
                var fileName = Path.GetFileName(media.FilePath);
                var mediaType = media.MediaType;
                switch (mediaType) {
                    case MediaType.Audio:
                        fileName += ".m4a";
                        break;
                    case MediaType.Photo:
                        fileName += ".jpg";
                        break;
                    case MediaType.Video:
                        fileName += ".mp4";
                        break;
                }

                await DownloadMedia(media, fileName);
                // Saving after each successful item keeps the synced flags and local paths if the
                // loop stops early.
                if (media.IsSynced) {//Always persist our sync status
                    saveInspectionCommandHandler.Execute(new SaveInspectionCommand(inspectionSync.Inspection, false));
                }
                
                // Checked only after an item is done and saved. The token is also handed to each
                // download.
                if (inspectionSync.CancellationTokenSource.IsCancellationRequested) {
                    break;
                }
            }
        }

        private async Task DownloadMedia(Features.QuestionMedia.QuestionMedia media, string fileName) {
            await webClient.DownloadItem(media.FilePath,
                result => {
                    // FilePath switches from the remote path to the local one returned by the
                    // storage service.
                    media.FilePath = fileStorageService.Save(result, "Media", fileName);
                    media.IsSynced = true;
                    result.Dispose();

                    UpdateProgress();
                }, SetProgress, inspectionSync.CancellationTokenSource.Token);
        }

        private void SetProgress(int complete, int total) {
            inspectionSync.SyncProgress.CurrentDownloadCompleteBytes = complete;
            inspectionSync.SyncProgress.CurrentDownloadTotalBytes = total;
        }

        private void CheckForCompleteness() {
            var allMedia = inspectionSync.Inspection.AllMedia();
            // All is true when there is no media, so such an inspection completes at once.
            // Otherwise the state is left as it was, e.g. Downloading after a fresh fetch.
            var isComplete = allMedia.All(x => x.IsSynced);
            if (isComplete) {
                // Submitted inspections return to Submitted, and all others become InProgress.
                inspectionSync.Inspection.State = inspectionSync.Inspection.IsSubmitted ? InspectionState.Submitted : InspectionState.InProgress;
                inspectionSync.Inspection.InspectionOnDevice = true;
                saveInspectionCommandHandler.Execute(new SaveInspectionCommand(inspectionSync.Inspection, false));
            }
        }

        private void UpdateProgress() {
            messenger.Publish(new InspectionSyncProgressMessage(inspectionSync));
        }
    }
}
