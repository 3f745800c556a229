using Android.Content;
using AndroidHUD;
using System;

/// <summary>
/// Utility class to show and hide platform specific progress indicators
/// </summary>
public static class Progress
{
    /// <summary>
    /// Shows an indeterminate progress indicator/loading spinner
    /// </summary>
    public static void ShowLoading(Context activity)
    {
        // A progress of -1 selects the indeterminate spinner; the one-minute timeout closes it
        // even if Dismiss is never called.
        AndHUD.Shared.Show(activity, "Loading...", -1, MaskType.Clear, TimeSpan.FromMinutes(1));
    }

    /// <summary>
    /// Displays a progress indicator and updates the percentage of progress
    /// </summary>
    public static void ShowSyncing(Context activity, int progress)
    {
        // Passing the percentage each call updates the same HUD rather than stacking new ones.
        AndHUD.Shared.Show(activity, "Syncing...", progress, MaskType.Clear);
    }

    /// <summary>
    /// Removes any visible progress indicators
    /// </summary>
    public static void Dismiss(Context activity)
    {
        AndHUD.Shared.Dismiss(activity);
    }

}
