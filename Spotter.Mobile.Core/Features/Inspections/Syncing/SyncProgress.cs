/*
 * Holds completed and expected upload and download counts for one sync run, along with their sums
 * and a rounded percentage.
 */
using System;

namespace Spotter.Mobile.Core.Features.Inspections.Syncing
{
    public class SyncProgress
    {
        public int UploadsComplete { get; set; }

        public int UploadTotal { get; set; }

        public int DownloadsComplete { get; set; }

        public int DownloadTotal { get; set; }

        public int CurrentDownloadCompleteBytes { get; set; }

        public int CurrentDownloadTotalBytes { get; set; }
        
        public int SyncComplete
        {
            get
            {
                return UploadsComplete + DownloadsComplete;
            }
        }

        public int SyncTotal
        {
            get
            {
                return UploadTotal + DownloadTotal;
            }
        }

        public double ProgressPercentage
        {
            get
            {
                // For example, 3 complete of 8 total gives 37.5. A zero total gives NaN, or
                // Infinity if any unit is complete, rather than an exception.
                return Math.Round(((double)SyncComplete / SyncTotal) * 100,1);
            }
        }
    }
}
