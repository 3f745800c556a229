/*
 * Names the states an inspection can report; Device is 0 and therefore the default.
 */
namespace Spotter.Contracts
{
    public enum InspectionStateContract
    {
        Device,
        UploadingMedia,
        AwaitingReport,
        Synced,
        DownloadingMedia,
        EnRoute
    }
}
