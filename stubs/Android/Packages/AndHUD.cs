// Stands in for the AndHUD package (namespace AndroidHUD): the progress indicator is not drawn but handed to
// AndroidHost, so the device shows it and its text.
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.StandIn;

namespace AndroidHUD
{
    public enum MaskType
    {
        Clear = 2,
        Black = 3
    }

    public class AndHUD
    {
        private int shown;

        public static AndHUD Shared { get; } = new AndHUD();

        /// <summary>
        /// Shows (or updates) the indicator; progress -1 is indeterminate; it goes away by itself after timeout.
        /// </summary>
        public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, bool centered = true, Action cancelCallback = null)
        {
            var text = progress >= 0 ? $"{status} {progress}%" : status;
            var showing = AndroidHost.Progress != null;
            AndroidHost.Progress = text ?? "";
            if (!showing)
            {
                AndroidHost.Record($"progress: {text}");
            }

            var id = ++shown;
            if (timeout.HasValue)
            {
                Task.Delay(timeout.Value).ContinueWith(_ =>
                {
                    if (id == shown)
                    {
                        Dismiss(context);
                    }
                });
            }
        }

        public void Dismiss(Context context = null)
        {
            shown++;
            AndroidHost.Progress = null;
        }
    }
}
