/*
 * Pushes one locally stored inspection to the server, uploads its media files, then asks for its
 * report and marks it completed. Execute stores the request's InspectionSync in a field that every
 * private step reads and replaces. It then runs three steps strictly in sequence: submit or route
 * the inspection tree, upload each unsynced media file, and download the report. After each server
 * call succeeds, the inspection is saved locally, and progress messages are published along the
 * way. A failed submission, or a missing server Id, resets the sync entry through RollBack.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Common.Network;
using Spotter.Common.Inspections;
using Spotter.Common.InspectionTree;
using Spotter.Common.QuestionMedia;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.Cameras;
using Spotter.Mobile.Core.Features.Categories;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Features.QuestionMedia;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Mobile.Core.Features.Users;
using Spotter.Common;
using System.Net.Http;
using Spotter.Common.Users;
using Spotter.Mobile.Core.Features.Account;

namespace Spotter.Mobile.Core.Features.Inspections.Syncing
{
    public class UploadInspectionTreeCommandHandler : ICommandHandler<UploadInspectionTreeCommand>
    {
        IMessenger messenger;
        IApiService apiService;
        ICommandHandler<SaveInspectionCommand> saveInspectionHandler;
        IQueryHandler<IsDependentQuestionEnabledQuery, bool> isEnabledHandler;
        ICommandHandler<DownloadInspectionReportCommand> saveInspectionReportHandler;
        ICommandHandler<DeleteInspectionCommand> deleteInspectionHandler;
        IFileStorageService fileStorageService;
        /// <summary>
        /// Set at the start of each Execute call; the steps below share it and reassign its
        /// Inspection after the server replies.
        /// </summary>
        InspectionSync inspectionSync;

        public UploadInspectionTreeCommandHandler(
            IMessenger messenger,
            IApiService apiService,
            ICommandHandler<SaveInspectionCommand> saveInspectionHandler,
            IQueryHandler<IsDependentQuestionEnabledQuery, bool> isEnabledHandler,
            ICommandHandler<DownloadInspectionReportCommand> saveInspectionReportHandler,
            ICommandHandler<DeleteInspectionCommand> deleteInspectionHandler,
            IFileStorageService fileStorageService)
        {
            this.messenger = messenger;
            this.saveInspectionReportHandler = saveInspectionReportHandler;
            this.fileStorageService = fileStorageService;
            this.isEnabledHandler = isEnabledHandler;
            this.saveInspectionHandler = saveInspectionHandler;   
            this.deleteInspectionHandler = deleteInspectionHandler;
            this.apiService = apiService;
        }

        public CommandResultBase Execute(UploadInspectionTreeCommand request)
        {
            inspectionSync = request.InspectionSync;

            // Order matters: media upload needs the server Id that SyncInspection assigns, and the
            // report step only runs once the state is Uploaded. Wait blocks the calling thread
            // until each step finishes.
            SyncInspection().Wait();
            SyncMedia().Wait();
            DownloadInspectionReport().Wait();

            messenger.Publish(new InspectionSyncCompleteMessage(inspectionSync));

            return new CommandResultBase();
        }

        async Task SyncInspection()
        {
            var state = inspectionSync.Inspection.State;

            if (state == InspectionState.Queued)
            {
                var inspection = inspectionSync.Inspection;
                // Captured before the server reply so that local file paths can be copied onto the
                // server's media objects later.
                var clientMedia = inspection.AllMedia();

                //Set questions that are not active to empty
                if (!inspectionSync.Inspection.IsRouted)
                {
                    // Keeps an additional question only if its role is Answer, it has a non-empty
                    // answer, or it has media; all others are dropped from the local object before
                    // mapping. Routed inspections are left untouched.
                    foreach (var category in inspection.Categories)
                        foreach (var question in category.Questions)
                                question.AdditionalQuestions = question.AdditionalQuestions.Where(x => (x.Role == Spotter.Common.Questions.QuestionRole.Answer || !string.IsNullOrEmpty(x.Answer)) || x.Media.Any()).ToList();
                }

                var data = Mapper.Map<InspectionTreeDto>(inspection);
                // With two photos attached the DTO is sent as Uploading; with none it is sent
                // straight as Uploaded, which lets DownloadInspectionReport run in the same
                // Execute call.
                data.State = clientMedia.Any() ? InspectionState.Uploading : InspectionState.Uploaded;

                // The command type and the route below must agree: routetouser for routed
                // inspections, submit otherwise.
                var command = inspection.IsRouted ? (BaseSubmitInspectionCommand) 
                    new RouteInspectionCommand { Inspection = data, Note = inspection.RoutingInformation.Note, ToUserId = inspection.RoutingInformation.ToUserId } : 
                    new SubmitInspectionCommand { Inspection = data };

                var route = string.Format("inspection/{0}", inspection.IsRouted ? "routetouser" : "submit");

                try
                {
                    
                    // The callback runs only on a successful response; a thrown exception,
                    // including cancellation, lands in the catch and rolls back.
                    await apiService.Post<InspectionTreeDto>(route, command, result =>
                    {
                        if (result.Id != 0)
                        {
                            // The server's tree replaces the local one, so local-only data
                            // (LocalId, routing info, submitted flags) is copied back onto it.
                            var mappedInspection = Mapper.Map<InspectionTreeDto, Inspection>(result);

                            mappedInspection.LocalId = inspection.LocalId;
                            mappedInspection.RoutingInformation = inspection.RoutingInformation;
                            mappedInspection.IsSubmitted = true;
                            mappedInspection.InspectionOnDevice = true;

                            if (mappedInspection.Id == 0 && result.Id != 0)
                            {
                                mappedInspection.Id = result.Id;
                            }

                            var returnedMedia = mappedInspection.AllMedia();

                            if (returnedMedia.Any())
                            {
                                // The first returned media is titled for the next step, with a
                                // "media #1" label built from the inspection name.
                                inspectionSync.SyncingTitle = returnedMedia.FirstOrDefault().GetTitle(mappedInspection, string.Format("media #1 for \"{0}\"", mappedInspection.Name));
                            }
                            else if (!inspection.IsRouted)
                            {
                                inspectionSync.SyncingTitle = $"PDF for \"{inspectionSync.Inspection.Name}\"";
                                // With no media to upload and no routing, the next visible step is
                                // the PDF download.
                                inspectionSync.SyncDirection = SyncDirection.Download;
                            }


                            // Each server media must have a client media with the same ClientId,
                            // from which it takes FilePath and IsSynced.
                            MapMediaFilePaths(clientMedia, returnedMedia);

                            saveInspectionHandler.Execute(new SaveInspectionCommand(mappedInspection, true));

                            // Later steps read this server-mapped object, so they see the server
                            // Id and state.
                            inspectionSync.Inspection = mappedInspection;
                        } else
                        {
                            RollBack();
                        }
                    }, cancellationToken: inspectionSync.CancellationTokenSource.Token);
                }
                catch(Exception)
                {
                    RollBack();
                }

                UpdateProgress();
            }
        }

        /// <summary>
        /// Puts the sync entry back to a queued inspection upload, clears SubmittedDate, and
        /// persists the inspection locally.
        /// </summary>
        void RollBack()
        {
            inspectionSync.SyncState = SyncState.Queued;
            inspectionSync.SyncItem = SyncItem.Inspection;
            inspectionSync.SyncDirection = SyncDirection.Upload;
            inspectionSync.Inspection.IsSubmitted = true;
	        inspectionSync.Inspection.SubmittedDate = null;
            saveInspectionHandler.Execute(new SaveInspectionCommand(inspectionSync.Inspection, true));
        }

        /// <summary>
        /// Matches server media to client media by ClientId to restore local file paths and sync
        /// flags lost in the round trip.
        /// </summary>
        void MapMediaFilePaths(List<QuestionMedia.QuestionMedia> clientMedia, List<QuestionMedia.QuestionMedia> serverMedia)
        {
            foreach(var server in serverMedia)
            {
                var m = clientMedia.FirstOrDefault(x => x.ClientId == server.ClientId);
                server.FilePath = m.FilePath;
                server.IsSynced = m.IsSynced;
            }
        }

        async Task SyncMedia()
        {
            if (inspectionSync.Inspection.Id != 0)
            {
                // Only media not yet marked IsSynced are sent, so media that finished before a
                // cancellation are skipped on a later run.
                var clientMedia = inspectionSync.Inspection.AllMedia().Where(x => !x.IsSynced).ToList();

                for (var i = 0; i < clientMedia.Count; i++)
                {
                    var media = clientMedia[i];

                    // While the inspection is still Queued no file is sent, but progress and
                    // titles below still advance.
                    if (!(inspectionSync.Inspection.State == InspectionState.Queued))
                    {
                        // Reads the whole file into memory; ReadExactly throws if the stream ends
                        // before asset.Length bytes.
                        using var asset = fileStorageService.Retrieve(media.FilePath);
                        var data = new Byte[asset.Length];
                        asset.ReadExactly(data, 0, data.Length);

                        await apiService.PostFile<QuestionMediaDto>(string.Format("questionmedia/{0}", media.Id), new SaveQuestionMediaCommand()
                        {
                            QuestionId = media.QuestionId,
                            MediaType = media.MediaType
                        }, data, Path.GetFileName(media.FilePath), (result) =>
                        {
                            // Each successful upload is saved immediately, so completed media stay
                            // marked even if a later upload fails.
                            media.IsSynced = true;
                            saveInspectionHandler.Execute(new SaveInspectionCommand(inspectionSync.Inspection, true));
                        }, cancellationToken: inspectionSync.CancellationTokenSource.Token);
                    }
                    UpdateProgress();

                    // The title names the next item: after uploading index 0 (media #1) it shows
                    // media #2. After the last item, non-routed inspections switch to the PDF
                    // download title.
                    if (i < clientMedia.Count - 1)
                    {
                        inspectionSync.SyncingTitle = media.GetTitle(inspectionSync.Inspection, $"media #{i + 2} for \"{inspectionSync.Inspection.Name}\"");
                    }
                    else
                    {
                        if (!inspectionSync.Inspection.IsRouted)
                        {
                            inspectionSync.SyncDirection = SyncDirection.Download;
                            inspectionSync.SyncingTitle = $"PDF for \"{inspectionSync.Inspection.Name}\"";
                        }
                    }

                    // Checked after each item; returning here skips the final state change.
                    if (inspectionSync.CancellationTokenSource.IsCancellationRequested)
                        return;
                }

                // With UploadTotal 4, an UploadsComplete of 3 or more passes.
                if (inspectionSync.Inspection.IsSubmitted && inspectionSync.SyncProgress.UploadsComplete >= (inspectionSync.SyncProgress.UploadTotal - 1))
                {
                    if (!inspectionSync.Inspection.IsRouted)
                    {
                        await SetInspectionState(inspectionSync.Inspection, InspectionState.Uploaded);
                    }
                    else
                    {
                        // Routed inspections are marked Routed on the server and then removed from
                        // the device.
                        await SetInspectionState(inspectionSync.Inspection, InspectionState.Routed);

                        deleteInspectionHandler.Execute(new DeleteInspectionCommand(inspectionSync.Inspection));
                    }
                }
            }
            else
            {
                // A zero Id means the submission did not yield a server record.
                RollBack();
            }
        }

        async Task DownloadInspectionReport()
        {
            if (inspectionSync.CancellationTokenSource.IsCancellationRequested)
                return;

            // Only an Uploaded inspection gets its report. Completion also requires every media
            // item to be synced and a non-empty ReportPath.
            if (inspectionSync.Inspection.State == InspectionState.Uploaded)
            {
                saveInspectionReportHandler.Execute(new DownloadInspectionReportCommand(inspectionSync));

                var allMedia = inspectionSync.Inspection.AllMedia();

                if (allMedia.All(x => x.IsSynced) && !string.IsNullOrEmpty(inspectionSync.Inspection.ReportPath))
                {    
                    inspectionSync.Inspection.SyncedDate = DateTime.UtcNow;

                    await SetInspectionState(inspectionSync.Inspection, InspectionState.Completed);
                }
            }
        }

        void UpdateProgress()
        {
            messenger.Publish(new InspectionSyncProgressMessage(inspectionSync));
        }

        /// <summary>
        /// Posts the inspection with a new state to inspection/{Id}; the local state changes and is
        /// saved only in the success callback. The local object keeps its old state if the call
        /// fails.
        /// </summary>
        async Task SetInspectionState(Inspection inspection, InspectionState state)
        {

            // This is the shared Spotter.Common command mapped for the API, not the local
            // SaveInspectionCommand used for device storage.
            var command = Mapper.Map<Spotter.Common.Inspections.SaveInspectionCommand>(inspection);
            command.State = state;
            var route = string.Format("inspection/{0}", inspection.Id);

            await apiService.Post<InspectionDto>(route, command, (data) =>
            {
                inspection.State = state;
                saveInspectionHandler.Execute(new SaveInspectionCommand(inspection, true));
            }, cancellationToken: inspectionSync.CancellationTokenSource.Token);
        }
    }
}
