// Stands in for a phone's screen and keys: the device starts the app through the Android stand-in
// (AndroidHost), shows its screen as text and turns typed commands into taps, typing, list picks, key presses,
// the back key, network switches, the phone's location, its camera and gallery, and a finger drawing on a view.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.StandIn;
using Android.Views;
using Android.Widget;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;

namespace Launcher
{
    /// <summary>
    /// Runs the app (its [Application] class, then its MainLauncher activity) with its data in one folder, and
    /// takes the commands: screen, tap ID, type ID TEXT, pick ID POSITION, key ID enter, back, offline, online,
    /// location LAT LON [ALT], location off, camera FILE, gallery FILE, draw ID X,Y X,Y ..., wait MS. What the app shows outside its views (activities and dialogs
    /// opening, progress, links it opens, crashes) is printed as it happens, on lines starting with "* ".
    /// </summary>
    public sealed class Device : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);
        private readonly string dataFolder;
        private readonly TextWriter output;
        private readonly Assembly app;
        private readonly object gate = new object();
        private (object, object) shown;

        public Device(string dataFolder, TextWriter output = null, Assembly app = null)
        {
            this.dataFolder = dataFolder;
            this.output = output ?? TextWriter.Null;
            this.app = app ?? Assembly.Load("Spotter.Mobile.Droid");
        }

        public void Start()
        {
            AndroidHost.Recorded += OnRecorded;
            CrossGeolocator.SetPosition(null);
            CrossGeolocator.Current.StopListeningAsync();
            AndroidHost.Start(dataFolder, app);
            Write(Settle());
        }

        /// <summary>
        /// Runs one command line, waits until the app is idle, and returns what the device printed for it (the
        /// screen too when another activity or dialog came up).
        /// </summary>
        public string Run(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return "";
            }

            string answer;
            try
            {
                answer = Command(parts[0], parts.Skip(1).FirstOrDefault(), parts.Skip(2).FirstOrDefault() ?? "");
            }
            catch (Exception e)
            {
                answer = $"error: {e.Message}\n";
            }

            if (parts[0] != "screen")
            {
                answer += Settle();
            }

            Write(answer);
            return answer;
        }

        /// <summary>
        /// The current activity and dialog: each view with an id (id, type, text or hint, state) and list rows.
        /// </summary>
        public string Screen() => AndroidHost.Run(Describe);

        public void Dispose()
        {
            AndroidHost.Stop();
            AndroidHost.Recorded -= OnRecorded;
        }

        private string Command(string name, string id, string rest)
        {
            switch (name)
            {
                case "screen":
                    return Screen();
                case "tap":
                    return Act(id, view => view.PerformClick());
                case "type":
                    return Act(id, view =>
                    {
                        if (view is EditText text)
                        {
                            text.Text = rest;
                        }
                        else if (view is DatePicker picker)
                        {
                            picker.DateTime = DateTime.Parse(rest, CultureInfo.InvariantCulture);
                        }
                        else if (view is SeekBar seekBar)
                        {
                            seekBar.Drag(int.Parse(rest));
                        }
                        else
                        {
                            throw new InvalidOperationException($"{id} takes no text");
                        }
                    });
                case "pick":
                    return Act(id, view =>
                    {
                        var position = int.Parse(rest);
                        if (!(view is AdapterView list) || position < 0 || position >= list.Rows.Count)
                        {
                            throw new InvalidOperationException($"{id} has no row {position}");
                        }

                        list.Pick(position);
                    });
                case "key":
                    if (rest != "enter")
                    {
                        throw new InvalidOperationException("the keyboard has only enter");
                    }

                    return Act(id, view =>
                    {
                        view.PerformKey(KeyEventActions.Down, Keycode.Enter);
                        view.PerformKey(KeyEventActions.Up, Keycode.Enter);
                    });
                case "back":
                    AndroidHost.Back();
                    return "";
                case "offline":
                case "online":
                    AndroidHost.Online = name == "online";
                    return "";
                case "location":
                    var fix = id == "off" ? null : Position(id + " " + rest);
                    AndroidHost.Run(() =>
                    {
                        CrossGeolocator.SetPosition(fix);
                        return true;
                    });
                    return "";
                case "camera":
                case "gallery":
                    AndroidHost.Answer(name, (id + " " + rest).Trim());
                    return "";
                case "draw":
                    var points = Points(id + " " + rest);
                    return Act(id, view =>
                    {
                        if (!view.PerformStroke(points))
                        {
                            throw new InvalidOperationException($"{id} takes no drawing");
                        }
                    });
                case "wait":
                    Thread.Sleep(int.Parse(id));
                    return "";
                default:
                    throw new InvalidOperationException($"unknown command {name}");
            }
        }

        /// <summary>
        /// "LAT LON [ALT]" in degrees and metres, as the device's location gives them.
        /// </summary>
        private static Position Position(string text)
        {
            var numbers = text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            if (numbers.Length < 2 || numbers.Length > 3)
            {
                throw new InvalidOperationException("location takes LAT LON [ALT] or off");
            }

            return new Position { Latitude = numbers[0], Longitude = numbers[1], Altitude = numbers.ElementAtOrDefault(2) };
        }

        /// <summary>
        /// "ID X,Y X,Y ...": at least two points, in the view's pixels.
        /// </summary>
        private static List<(float X, float Y)> Points(string text)
        {
            var points = text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1)
                .Select(p => p.Split(','))
                .Select(p => p.Length == 2 ? (float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture)) : throw new InvalidOperationException("a point is X,Y"))
                .ToList();
            if (points.Count < 2)
            {
                throw new InvalidOperationException("draw takes ID X,Y X,Y ...");
            }

            return points;
        }

        /// <summary>
        /// Does something to a view of the screen as a user can: only to a shown, enabled view, and
        /// while a dialog is open only to one of the dialog's views.
        /// </summary>
        private static string Act(string id, Action<View> action) => AndroidHost.Run(() =>
        {
            var dialog = AndroidHost.CurrentDialog;
            var view = dialog != null ? Find(dialog.View, id) : Find(AndroidHost.CurrentActivity?.Content, id);
            if (view == null)
            {
                throw new InvalidOperationException(dialog != null && Find(AndroidHost.CurrentActivity?.Content, id) != null
                    ? $"a dialog is open: {id} is behind it" : $"no view {id} on the screen");
            }

            if (Hidden(view))
            {
                throw new InvalidOperationException($"{id} is not shown");
            }

            if (!view.Enabled)
            {
                throw new InvalidOperationException($"{id} is disabled");
            }

            action(view);
            return "";
        });

        /// <summary>
        /// The view with that id; "ID#N" is the Nth view with the same id, as the screen numbers repeated ids.
        /// </summary>
        private static View Find(View root, string id)
        {
            var parts = id.Split('#');
            var number = parts.Length > 1 ? int.Parse(parts[1]) : 1;
            return Views(root).Where(v => v.IdName == parts[0]).Skip(number - 1).FirstOrDefault();
        }

        private static IEnumerable<View> Views(View view) =>
            view == null ? Enumerable.Empty<View>()
            : view is ViewGroup group && !(view is AdapterView) ? new[] { view }.Concat(group.Children.SelectMany(Views))
            : new[] { view };

        private static bool Hidden(View view)
        {
            for (; view != null; view = view.Parent)
            {
                if (view.Visibility != ViewStates.Visible)
                {
                    return true;
                }
            }

            return false;
        }

        private static string Describe()
        {
            var text = new StringBuilder();
            var activity = AndroidHost.CurrentActivity;
            if (activity == null)
            {
                return "[no activity]\n";
            }

            text.AppendLine($"[{activity.GetType().Name}]");
            Describe(activity.Content, text, new Dictionary<string, int>());
            var dialog = AndroidHost.CurrentDialog;
            if (dialog != null)
            {
                var title = dialog.Dialog.Window.NoTitle || dialog.Dialog.Title == null ? "" : $" \"{dialog.Dialog.Title}\"";
                text.AppendLine($"[dialog {dialog.GetType().Name}{title}]");
                Describe(dialog.View, text, new Dictionary<string, int>());
            }

            if (AndroidHost.Progress != null)
            {
                text.AppendLine($"[progress {AndroidHost.Progress}]");
            }

            return text.ToString();
        }

        private static void Describe(View view, StringBuilder text, Dictionary<string, int> seen)
        {
            if (view == null)
            {
                return;
            }

            if (view.IdName != null)
            {
                seen[view.IdName] = seen.GetValueOrDefault(view.IdName) + 1;
                text.AppendLine("  " + Line(view, seen[view.IdName]));
            }

            if (view is AdapterView list)
            {
                for (var i = 0; i < list.Rows.Count; i++)
                {
                    text.AppendLine($"    {i}: {string.Join(" | ", Texts(list.Rows[i]))}");
                }
            }
            else if (view is ViewGroup group)
            {
                group.Children.ForEach(c => Describe(c, text, seen));
            }
        }

        private static string Line(View view, int number)
        {
            var parts = new StringBuilder($"{view.IdName}{(number > 1 ? "#" + number : "")}  {view.GetType().Name}");
            switch (view)
            {
                case TextView text:
                    parts.Append(text.Text.Length == 0 && text.Hint != null ? $"  hint {Quote(text.Hint)}" : $"  {Quote(text.Text)}");
                    break;
                case ImageView image when image.Bitmap != null:
                    parts.Append($"  image {image.Bitmap.Width}x{image.Bitmap.Height}");
                    break;
                case SeekBar seekBar:
                    parts.Append($"  {seekBar.Progress} of {seekBar.Max}");
                    break;
                case DatePicker picker:
                    parts.Append($"  {picker.DateTime:yyyy-MM-dd}");
                    break;
                case Spinner spinner:
                    parts.Append(spinner.SelectedItemPosition >= 0 ? $"  selected {spinner.SelectedItemPosition}" : "  nothing selected");
                    break;
                case AdapterView list:
                    parts.Append($"  {list.Rows.Count} rows");
                    break;
            }

            if (Hidden(view))
            {
                parts.Append("  hidden");
            }

            if (!view.Enabled)
            {
                parts.Append("  disabled");
            }

            if (view is CompoundButton button && button.Checked)
            {
                parts.Append("  checked");
            }

            if (view.Selected)
            {
                parts.Append("  selected");
            }

            if (view.Background?.Shown(view.Enabled) is string colour)
            {
                parts.Append($"  colour {colour}");
            }

            return parts.ToString();
        }

        /// <summary>
        /// The texts a row shows.
        /// </summary>
        private static string[] Texts(View view) =>
            view.Visibility != ViewStates.Visible ? new string[0]
            : view is TextView text ? new[] { text.Text }
            : view is ViewGroup group ? group.Children.SelectMany(Texts).ToArray()
            : new string[0];

        private static string Quote(string text) => "\"" + text.Replace("\n", "\\n") + "\"";

        /// <summary>
        /// Waits for the app to be idle; then, if another activity or dialog is in front, its screen.
        /// </summary>
        private string Settle()
        {
            var answer = AndroidHost.WaitIdle(Timeout) ? "" : "(the app is still busy)\n";
            var front = ((object)AndroidHost.CurrentActivity, (object)AndroidHost.CurrentDialog);
            if (!Equals(front, shown))
            {
                shown = front;
                answer += Screen();
            }

            return answer;
        }

        private void OnRecorded(string line) => Write($"* {line}\n");

        private void Write(string text)
        {
            lock (gate)
            {
                output.Write(text);
                output.Flush();
            }
        }
    }
}
