/*
 * Keeps two in-memory queues of inspection sync jobs and runs them one at a time through the
 * mediator. Enqueue methods skip duplicates and offline requests, add each new job's totals to the
 * running progress, and call ProcessSync, which starts SyncNext only when nothing is in flight.
 * SyncNext fires the upload or download command without waiting. The InspectionSyncCompleteMessage
 * handler then calls SyncNext again, so completion messages drive the chain until both queues are
 * empty and StopSyncing resets state. Device online and offline messages refill or clear the
 * queues, and changes are published as SyncProgressMessage.
 */
using Spotter.Mobile.Core.Mediator;
using System.Linq;
using Torvevik.Core.Common.Commands;
using Spotter.Common.Inspections;
using Torvevik.Core.Common.Logging;
using Torvevik.Core.Mobile.Common.CommonServices;
using System;
using System.Collections.Generic;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Common.Messages;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Mobile.Core.PlatformServices;
using Spotter.Mobile.Core.Extensions;

namespace Spotter.Mobile.Core.Features.Inspections.Syncing
{
    public class InspectionSyncManager : IInspectionSyncManager
    {
        private readonly IAsyncMediator mediator;
        private readonly IMessenger messenger;  
        private readonly IKeyValueStorageService storageService;
        private readonly IConfirmableAlertView alertView;
        private Queue<InspectionSync> uploadQueue;
        private Queue<InspectionSync> downloadQueue;
        /// <summary>
        /// Set when SyncNext takes a job and cleared by StopSyncing. It stops ProcessSync from
        /// starting a second chain.
        /// </summary>
        private bool isSyncing;

        public InspectionSyncManager(IAsyncMediator mediator, IMessenger messenger, IKeyValueStorageService storageService, IConfirmableAlertView alertView)
        {
            this.alertView = alertView;
            this.storageService = storageService;
            this.mediator = mediator;
            this.messenger = messenger;
            uploadQueue = new Queue<InspectionSync>();
            downloadQueue = new Queue<InspectionSync>();
            CurrentSyncProgress = new SyncProgress();

            //Listen for updates
            messenger.Subscribe<InspectionSyncProgressMessage>(this, InspectionSyncProgress);
            messenger.Subscribe<InspectionSyncCompleteMessage>(this, InspectionSyncComplete);

            //network availability
            messenger.Subscribe<DeviceOnlineMessage>(this, (m) => EnqueueAll());
            messenger.Subscribe<DeviceOfflineMessage>(this, (m) => DequeueAll());
        }

        public bool IsSyncing { get { return isSyncing; } }

        public SyncProgress CurrentSyncProgress { get; private set; }

        public InspectionSync CurrentSyncing { get; private set; }

        public bool IsAutoSyncEnabled
        {
            get
            {
                // Read from storage on every access, so a changed setting applies to the next
                // enqueue.
                return storageService.KeyIsTrue("AutoSyncEnabled");
            }
        }

        /// <summary>
        /// Runs when the device comes online. It is async void, so callers cannot await it.
        /// </summary>
        public async void EnqueueAll(bool isManualSync = false)
        {
            await mediator.RequestAsync(new GetInspectionsQuery(), inspections =>
            {
                // Because && binds tighter than ||, routed inspections pass the first part
                // whatever their state, while submitted ones must not be Completed or Rejected.
                // All of them then need a defined state with auto-sync on, or a manual sync.
                this.EnqueueSyncItems(inspections, SyncDirection.Upload, x => (x.IsRouted || x.IsSubmitted && x.State != InspectionState.Completed && x.State != InspectionState.Rejected) &&
                    ((x.State != InspectionState.Undefined && IsAutoSyncEnabled) || isManualSync));
                // Approved inspections are queued for download whatever the auto-sync setting.
                this.EnqueueSyncItems(inspections, SyncDirection.Download, x => x.State == InspectionState.Approved);
            });

            // Each enqueue already calls ProcessSync. This call also covers the case where nothing
            // was queued: SyncNext then finds empty queues and StopSyncing publishes reset
            // progress.
            ProcessSync(isManualSync);
        }

        private void EnqueueSyncItems(List<Inspection> inspections, SyncDirection syncDirection, Func<Inspection, bool> stateFunc)
        {
            inspections = inspections.Where(stateFunc).ToList();

            foreach (var inspection in inspections)
            {
                if (syncDirection == SyncDirection.Upload)
                    EnqueueUpload(inspection);
                else
                    EnqueueDownload(inspection);
            }
        }

        public void EnqueueUpload(Inspection inspection)
        {
            // Proceeds only when online and when neither a queued upload nor the in-flight job
            // refers to the same inspection. Inspections match by LocalId or by a non-zero Id, so
            // Id 0 never matches. A skipped request still publishes progress.
            if (!(!uploadQueue.Any(x => x.Inspection.LocalId == inspection.LocalId || (x.Inspection.Id == inspection.Id && x.Inspection.Id != 0)) &&
            (CurrentSyncing == null || CurrentSyncing.Inspection == null || (CurrentSyncing.Inspection.LocalId != inspection.LocalId && (CurrentSyncing.Inspection.Id != inspection.Id || CurrentSyncing.Inspection.Id == 0)))) ||
            !App.IsOnline)
            {
                SendProgressUpdate();
                return;
            }

            var inspectionSync = inspection.ToInspectionSync(SyncItem.Inspection, SyncDirection.Upload);
            inspectionSync.SyncToPE = true;
            uploadQueue.Enqueue(inspectionSync);

            // Totals accumulate until StopSyncing replaces CurrentSyncProgress, so jobs queued
            // during a run add to the same figures.
            CurrentSyncProgress.UploadTotal += inspectionSync.SyncProgress.UploadTotal;

            ProcessSync();
        }

        public void EnqueueDownload(Inspection inspection)
        {
            // A duplicate here must also be an inspection download, so a queued report download
            // for the same inspection does not block it.
            if (downloadQueue.Any(x => (x.Inspection.LocalId == inspection.LocalId || (x.Inspection.Id == inspection.Id && x.Inspection.Id != 0)) && x.SyncItem == SyncItem.Inspection) ||
                CurrentSyncing != null && CurrentSyncing.Inspection != null && (CurrentSyncing.Inspection.LocalId == inspection.LocalId || (CurrentSyncing.Inspection.Id == inspection.Id && CurrentSyncing.Inspection.Id != 0)) && CurrentSyncing.SyncItem == SyncItem.Inspection)
            {
                SendProgressUpdate();
                return;
            }

            // Offline requests are dropped with an alert asking the user to retry, whereas skipped
            // uploads get no alert.
            if (!App.IsOnline)
            {
                SendProgressUpdate();
                OfflineQueueMessage();
                return;
            }

            var inspectionSync = inspection.ToInspectionSync(SyncItem.Inspection, SyncDirection.Download);

            downloadQueue.Enqueue(inspectionSync);

            CurrentSyncProgress.DownloadTotal += inspectionSync.SyncProgress.DownloadTotal;

            ProcessSync();
        }

        public void EnqueueReportDownload(Inspection inspection)
        {
            // Same checks as EnqueueDownload, but keyed on SyncItem.Report, so an inspection and
            // its report can both be queued.
            if (downloadQueue.Any(x => (x.Inspection.LocalId == inspection.LocalId || (x.Inspection.Id == inspection.Id && x.Inspection.Id != 0)) && x.SyncItem == SyncItem.Report) ||
                CurrentSyncing != null && (CurrentSyncing.Inspection.LocalId == inspection.LocalId || CurrentSyncing.Inspection.Id == inspection.Id && CurrentSyncing.Inspection.Id != 0) && CurrentSyncing.SyncItem == SyncItem.Report)
            {
                SendProgressUpdate();
                return;
            }

            if (!App.IsOnline)
            {
                SendProgressUpdate();
                OfflineQueueMessage();
                return;
            }

            var inspectionSync = inspection.ToInspectionSync(SyncItem.Report, SyncDirection.Download);

            downloadQueue.Enqueue(inspectionSync);

            CurrentSyncProgress.DownloadTotal += inspectionSync.SyncProgress.DownloadTotal;

            ProcessSync();
        }

        public void DequeueAll()
        {
            uploadQueue.Clear();
            downloadQueue.Clear();

            // The in-flight job's token is cancelled after the queues are emptied, so SyncNext has
            // nothing further to start.
            if (IsSyncing)
                CurrentSyncing.CancellationTokenSource.Cancel();

            StopSyncing();
        }

        public void ProcessSync(bool isManualSync = false)
        {
            if (IsSyncing)
            {
                // While a chain runs, a new request only republishes progress, and only when some
                // queued job has left the Queued state.
                if (uploadQueue.Union(downloadQueue).Any(x => x.SyncState != SyncState.Queued))
                    SendProgressUpdate();

                return;
            }

            App.Logger.Track("Syncing", "Manual Sync", isManualSync ? "Yes" : "No");
            // The wake lock is held until StopSyncing releases it.
            App.EnableWakeLock();
            SyncNext();
        }

        private void SyncNext()
        {
            // CurrentSyncing still holds the job that just finished, so it is logged here before
            // being replaced.
            if (CurrentSyncing != null)
                App.Logger.Track($"{(CurrentSyncing.SyncDirection == SyncDirection.Upload ? "Uploaded" : "Downloaded")} inspection", "Name", CurrentSyncing.Inspection.Name);

            // Downloads are taken only once the upload queue is empty.
            var syncManagerItem = uploadQueue.Count > 0 ? uploadQueue.Dequeue() : downloadQueue.Count > 0 ? downloadQueue.Dequeue() : null;

            if (syncManagerItem == null)
            {
                StopSyncing();
                return;
            }

            isSyncing = true;
            CurrentSyncing = syncManagerItem;

            App.Logger.Track($"{(syncManagerItem.SyncDirection == SyncDirection.Upload ? "Uploading" : "Downloading")} inspection", "Name", syncManagerItem.Inspection.Name);

            syncManagerItem.SyncState = SyncState.Syncing;
            SendProgressUpdate();

            // The command is started without awaiting. The chain continues only when an
            // InspectionSyncCompleteMessage arrives.
            if (syncManagerItem.SyncDirection == SyncDirection.Upload)
                mediator.ExecuteAsync(new UploadInspectionTreeCommand(syncManagerItem));
            else
                if (syncManagerItem.SyncItem == SyncItem.Inspection)
                mediator.ExecuteAsync(new DownloadInspectionTreeCommand(syncManagerItem), (x) => { });
            else
                mediator.ExecuteAsync(new DownloadInspectionReportCommand(syncManagerItem));
        }

        /// <summary>
        /// Replacing CurrentSyncProgress zeroes all counts, so the next run's totals start fresh.
        /// </summary>
        private void StopSyncing()
        {
            App.DisableWakeLock();

            isSyncing = false;
            CurrentSyncing = null;

            CurrentSyncProgress = new SyncProgress();
            SendProgressUpdate();
        }

        public InspectionSync GetSyncState(Inspection inspection, SyncItem item)
        {
            // Searches both queues and the in-flight job. Null entries, such as an empty
            // CurrentSyncing, are skipped by the filter.
            var syncQueue = uploadQueue.ToList().Union(downloadQueue.ToList()).ToList();
            var inFlight = new List<InspectionSync>();
            inFlight.Add(CurrentSyncing);
            var syncManagerItem = syncQueue.Union(inFlight)
                       .FirstOrDefault(x => x != null && x.Inspection != null && (x.Inspection.LocalId == inspection.LocalId || (x.Inspection.Id == inspection.Id && x.Inspection.Id != 0)) && x.SyncItem == item);

            // No match yields a new InspectionSync in NotSyncing rather than null, so callers can
            // read SyncState directly.
            if (syncManagerItem == null)
                return new InspectionSync()
                {
                    SyncState = SyncState.NotSyncing
                };
            else
                return syncManagerItem;
        }

        private void InspectionSyncProgress(InspectionSyncProgressMessage message)
        {
            // Each progress message counts one completed unit on both the overall progress and the
            // job's own progress.
            if (message.InspectionSync.SyncDirection == SyncDirection.Upload)
            {
                CurrentSyncProgress.UploadsComplete++;
                message.InspectionSync.SyncProgress.UploadsComplete++;
            }
            else
            {
                CurrentSyncProgress.DownloadsComplete++;
                message.InspectionSync.SyncProgress.DownloadsComplete++;
            }

            SendProgressUpdate();
        }

        private void InspectionSyncComplete(InspectionSyncCompleteMessage message)
        {
            message.InspectionSync.SyncState = SyncState.Synced;
            // A queued job for the same inspection takes the updated Inspection object, so it runs
            // with the synced data, for example a report download queued behind an upload.
            var item = downloadQueue.Concat(uploadQueue).ToList().FirstOrDefault(x => x.Inspection != null && (x.Inspection.LocalId == message.InspectionSync.Inspection.LocalId || (x.Inspection.Id == message.InspectionSync.Inspection.Id && x.Inspection.Id != 0)));
            if (item != null)
            {
                item.Inspection = message.InspectionSync.Inspection;
            }

            SendProgressUpdate();

            SyncNext();
        }

        private void OfflineQueueMessage()
        {
            alertView.ShowError("You're currently not connected to the Internet. Please reconnect and try downloading again.", "OK");
        }

        private void SendProgressUpdate()
        {
            // CurrentSyncing can be null here, as it is after StopSyncing.
            messenger.Publish(new SyncProgressMessage(CurrentSyncing, CurrentSyncProgress));
        }
    }
}
