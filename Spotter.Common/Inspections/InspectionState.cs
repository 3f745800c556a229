namespace Spotter.Common.Inspections
{
    /// <summary>
    /// No explicit values are given, so reordering these members changes their stored integers.
    /// </summary>
    public enum InspectionState
    {
        Device,
        UploadingMedia,
        AwaitingReport,
        Synced,
        DownloadingMedia,
        EnRoute,

        // The names the mobile code uses. Those for a stage above are aliases of it, so an
        // inspection on the device (0) is the one the upload sends; the rest take explicit values.
        None = Device,
        New = Device,
        Uncommitted = Device,
        InProgress = Device,
        Queued = Device,
        Uploading = UploadingMedia,
        Uploaded = AwaitingReport,
        Completed = Synced,
        Downloading = DownloadingMedia,
        Routed = EnRoute,
        Undefined = 6,
        Submitted = 7,
        PendingSubmit = 8,
        Synchronizing = 9,
        Approved = 10,
        Rejected = 11,
        Remediation = 12
    }
}
