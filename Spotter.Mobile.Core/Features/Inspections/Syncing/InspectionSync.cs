/*
 * Mutable state of one sync job: inspection, direction, item kind, state, progress, title,
 * cancellation source and the PE flag. The constructor gives each job its own progress object and
 * cancellation source, so cancelling one job leaves others untouched.
 */
using System.Runtime.CompilerServices;
using System.Threading;

namespace Spotter.Mobile.Core.Features.Inspections.Syncing
{
    public class InspectionSync
    {
        public InspectionSync()
        {
            SyncProgress = new SyncProgress();
            CancellationTokenSource = new CancellationTokenSource();
            SyncToPE = false;
        }

        public Inspection Inspection { get; set; }

        public SyncDirection SyncDirection { get; set; }

        public SyncState SyncState { get; set; }

        public SyncProgress SyncProgress { get; set; }

        public SyncItem SyncItem { get; set; }

        public string SyncingTitle { get; set; }

        /// <summary>
        /// Its token is passed to the report request, so cancelling aborts that download.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource { get; set; }

        public bool SyncToPE { get; set; }

    }
}
