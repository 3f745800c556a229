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
        EnRoute
    }
}
