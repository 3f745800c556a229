using System;
using Android.App;

namespace Spotter.Mobile.Droid.Extensions
{
    public static class ActivityExtensions
    {
        /// <summary>
        /// Shows a modal regardless of the activity it is being invoked from.
        /// Useful for showing modals triggered off of EventHandlers.
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="dialog"></param>
        public static void ShowModal(this Activity activity, DialogFragment dialog)
        {
            // The tag is a fresh GUID, so the lookup never finds an earlier dialog and nothing is
            // removed. Each call adds a new dialog to the back stack.
            var tag = Guid.NewGuid().ToString();
            var transaction = activity.FragmentManager.BeginTransaction();
            var prev = activity.FragmentManager.FindFragmentByTag(tag);
            if (prev != null)
            {
                transaction.Remove(prev);
            }

            transaction.AddToBackStack(null);

            dialog.Show(transaction, tag);
        }
    }
}
