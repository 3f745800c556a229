/*
 * Contract for a manager that queues inspection uploads, downloads and report downloads, with the
 * enums and message classes that describe one sync job. SyncProgressMessage carries a job plus
 * overall progress. InspectionSyncProgressMessage carries one job's progress, and
 * InspectionSyncCompleteMessage a finished job. SaveInspectionReportCommandHandler publishes the
 * last two through the messenger.
 */
namespace Spotter.Mobile.Core.Features.Inspections.Syncing
{
    public interface IInspectionSyncManager
    {
        bool IsSyncing { get; }
        bool IsAutoSyncEnabled { get; }
        SyncProgress CurrentSyncProgress { get; }
        InspectionSync CurrentSyncing { get; }
        void EnqueueAll(bool isManualSync = false);
        void DequeueAll();
        void ProcessSync(bool isManualSync = false);
        void EnqueueUpload(Inspection inspection);
        void EnqueueDownload(Inspection inspection);
        void EnqueueReportDownload(Inspection inspection);
        InspectionSync GetSyncState(Inspection inspection, SyncItem item);
    }

    public enum SyncDirection
    {
        Upload,
        Download
    }

    public enum SyncState
    {
        NotSyncing,
        Queued,
        Syncing,
        Synced
    }

    /// <summary>
    /// SaveInspectionReportCommandHandler publishes InspectionSyncCompleteMessage only when a job's
    /// item is Report; for Inspection jobs it leaves completion to other code.
    /// </summary>
    public enum SyncItem
    {
        Inspection,
        Report
    }

    public class SyncProgressMessage
    {
        public SyncProgressMessage(InspectionSync inspectionSync, SyncProgress totalProgress)
        {
            InspectionSync = inspectionSync;
            TotalProgress = totalProgress;
        }

        public InspectionSync InspectionSync { get; set; }

        public SyncProgress TotalProgress { get; set; }
    }

    public class InspectionSyncProgressMessage
    {
        public InspectionSyncProgressMessage(InspectionSync inspectionSync)
        {
            InspectionSync = inspectionSync;
        }

        public InspectionSync InspectionSync { get; set; }
    }

    public class InspectionSyncCompleteMessage
    {
        public InspectionSyncCompleteMessage(InspectionSync inspectionSync)
        {
            InspectionSync = inspectionSync;
        }

        public InspectionSync InspectionSync { get; set; }
    }
}
