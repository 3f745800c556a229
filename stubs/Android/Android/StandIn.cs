// Stands in for the Android system around the app (the process, its main looper, the activity manager, the
// connectivity service and the window of a device). AndroidHost is what a launcher or a test drives; no app
// file imports this namespace.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace Android.StandIn
{
    /// <summary>
    /// The host's side of the stand-in: data folder, network switch, the UI thread, the activity stack with its
    /// dialogs, and what the app showed outside its views (intents it could not open, progress, crashes).
    /// </summary>
    public static class AndroidHost
    {
        private static readonly List<Activity> Stack = new List<Activity>();
        private static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> Receivers = new List<(BroadcastReceiver, IntentFilter)>();
        private static readonly HashSet<string> Granted = new HashSet<string>();
        private static UiThread ui;
        private static bool online = true;
        private static (Activity Activity, Intent Intent, int RequestCode)? waiting;

        /// <summary>
        /// Raised (on any thread) for each thing the device shows outside the views.
        /// </summary>
        public static event Action<string> Recorded;

        /// <summary>
        /// The app's private folder: files/, shared_prefs/ and the external storage sdcard/.
        /// </summary>
        public static string DataFolder { get; private set; }

        /// <summary>
        /// The folder holding the app's Resources/ and Properties/AndroidManifest.xml.
        /// </summary>
        public static string ResourceFolder { get; set; } = AppContext.BaseDirectory;

        public static Application Application { get; private set; }

        /// <summary>
        /// The progress indicator the app shows, or null.
        /// </summary>
        public static string Progress { get; internal set; }

        public static IReadOnlyList<Activity> Activities
        {
            get { lock (Stack) return Stack.ToList(); }
        }

        public static Activity CurrentActivity
        {
            get { lock (Stack) return Stack.LastOrDefault(); }
        }

        public static DialogFragment CurrentDialog => CurrentActivity?.FragmentManager.TopDialog;

        /// <summary>
        /// The network the device has (Wi-Fi). Switching it broadcasts android.net.conn.CONNECTIVITY_CHANGE.
        /// </summary>
        public static bool Online
        {
            get => online;
            set
            {
                online = value;
                Broadcast(new Intent(ConnectivityChange));
            }
        }

        /// <summary>
        /// Starts the process: a UI thread, the app's [Application] class and its MainLauncher activity.
        /// </summary>
        public static void Start(string dataFolder, Assembly app)
        {
            Stop();
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
            ui = new UiThread();
            Post(() =>
            {
                var type = app.GetTypes().Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
                Application = (Application)Activator.CreateInstance(type, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                Application.OnCreate();
                var main = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                Launch(new Intent(Application, main).SetFlags(ActivityFlags.NewTask));
            });
        }

        /// <summary>
        /// Ends the process as Android kills one: nothing more runs, no lifecycle call is made.
        /// </summary>
        public static void Stop()
        {
            ui?.Stop();
            ui = null;
            lock (Stack) Stack.Clear();
            lock (Receivers) Receivers.Clear();
            Granted.Clear();
            SharedPreferences.Open.Clear();
            ResourceStore.Reset();
            Application = null;
            Progress = null;
            online = true;
            waiting = null;
        }

        public static void Post(Action action) => ui?.Enqueue(action);

        /// <summary>
        /// Runs on the UI thread and waits for the result.
        /// </summary>
        public static T Run<T>(Func<T> func)
        {
            var result = default(T);
            ui.Invoke(() => result = func());
            return result;
        }

        /// <summary>
        /// Waits until the UI thread has nothing queued, no async void method of the app is still running, no
        /// task waits for a thread pool thread, and this has held for a short quiet spell (work posted after a
        /// short delay is caught too).
        /// </summary>
        public static bool WaitIdle(TimeSpan timeout) => ui.WaitIdle(timeout);

        /// <summary>
        /// The phone's camera ("camera") or gallery ("gallery") answers the intent waiting for it with the file: the
        /// camera writes it where the intent's EXTRA_OUTPUT says and returns no data (or, without one, the file's
        /// URI); the gallery returns the file's URI. Throws when no such intent is waiting.
        /// </summary>
        public static void Answer(string app, string file)
        {
            var path = System.IO.Path.GetFullPath(file);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException($"no file {file}");
            }

            Run(() =>
            {
                if (waiting == null || PhoneApp(waiting.Value.Intent.Action) != app)
                {
                    throw new InvalidOperationException($"the {app} has nothing to answer");
                }

                var output = waiting.Value.Intent.Extras.GetValueOrDefault(Provider.MediaStore.ExtraOutput) as Net.Uri;
                if (output != null)
                {
                    File.Copy(path, output.Path, true);
                }

                var data = output != null ? null : new Intent(null, Net.Uri.FromFile(new Java.IO.File(path)));
                ReturnResult(Result.Ok, data);
                return true;
            });
        }

        /// <summary>
        /// The back key: leaves the camera or gallery waiting with no answer (Canceled), else closes the top
        /// dialog (unless it is not cancelable), else lets the current activity handle it.
        /// </summary>
        public static void Back() => Post(() =>
        {
            var dialog = CurrentDialog;
            if (waiting != null)
            {
                ReturnResult(Result.Canceled, null);
            }
            else if (dialog != null)
            {
                if (dialog.Cancelable)
                {
                    dialog.Dismiss();
                }
            }
            else
            {
                CurrentActivity?.OnBackPressed();
            }
        });

        internal const string ConnectivityChange = "android.net.conn.CONNECTIVITY_CHANGE";

        internal static void Record(string line) => Recorded?.Invoke(line);

        internal static bool OnUiThread => ui != null && ui.IsCurrent;

        internal static void RunOnUiThread(Action action)
        {
            if (OnUiThread)
            {
                action();
            }
            else
            {
                Post(action);
            }
        }

        internal static void StartActivity(Intent intent)
        {
            if (intent.Component != null)
            {
                Post(() => Launch(intent));
            }
            else if (intent.Action == Intent.ActionView)
            {
                Record($"intent: VIEW {intent.Data}");
            }
            else if (intent.Action == Provider.Settings.ActionApplicationDetailsSettings)
            {
                Record($"intent: {intent.Action} {intent.Data}");
            }
            else
            {
                throw new InvalidOperationException($"No Activity found to handle Intent {{ act={intent.Action} }}");
            }
        }

        /// <summary>
        /// The camera, recorder or gallery comes to the front, pausing the activity, and waits for the device.
        /// </summary>
        internal static void StartActivityForResult(Activity activity, Intent intent, int requestCode)
        {
            if (PhoneApp(intent.Action) == null)
            {
                throw new InvalidOperationException($"No Activity found to handle Intent {{ act={intent.Action} }}");
            }

            Post(() =>
            {
                activity.PerformPause();
                waiting = (activity, intent, requestCode);
                Record($"intent: {intent.Action}{(intent.Type != null ? " " + intent.Type : "")} (answer with {PhoneApp(intent.Action)} FILE, or back)");
            });
        }

        private static string PhoneApp(string action)
        {
            switch (action)
            {
                case Provider.MediaStore.ActionImageCapture:
                case Provider.MediaStore.ActionVideoCapture:
                case Provider.MediaStore.Audio.Media.RecordSoundAction:
                    return "camera";
                case Intent.ActionGetContent:
                    return "gallery";
                default:
                    return null;
            }
        }

        /// <summary>
        /// As Android does: OnActivityResult, then the activity resumes.
        /// </summary>
        private static void ReturnResult(Result result, Intent data)
        {
            var (activity, _, requestCode) = waiting.Value;
            waiting = null;
            activity.PerformActivityResult(requestCode, result, data);
            if (activity == CurrentActivity)
            {
                activity.PerformResume();
            }
        }

        private static void Launch(Intent intent)
        {
            // ClearTop with SingleTop: the activities above one of that class close, and it resumes.
            var below = intent.Flags.HasFlag(ActivityFlags.ClearTop | ActivityFlags.SingleTop) ? Activities.LastOrDefault(a => a.GetType() == intent.Component) : null;
            if (below != null)
            {
                Activities.SkipWhile(a => a != below).Skip(1).Reverse().ToList().ForEach(Destroy);
                below.PerformStart();
                below.PerformResume();
                Record($"activity: {intent.Component.Name}");
                return;
            }

            var previous = CurrentActivity;
            previous?.PerformPause();
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            lock (Stack) Stack.Add(activity);
            activity.PerformCreate();
            activity.PerformStart();
            activity.PerformResume();
            Record($"activity: {intent.Component.Name}");
            if (intent.Flags.HasFlag(ActivityFlags.NewTask | ActivityFlags.ClearTask))
            {
                foreach (var other in Activities.Where(a => a != activity))
                {
                    Destroy(other);
                }
            }
            else if (previous != null)
            {
                previous.PerformStop();
                if (previous.Finishing || previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                {
                    Destroy(previous);
                }
            }
        }

        internal static void Finish(Activity activity)
        {
            activity.Finishing = true;
            Post(() =>
            {
                if (!Activities.Contains(activity))
                {
                    return;
                }

                var wasCurrent = activity == CurrentActivity;
                activity.PerformPause();
                lock (Stack) Stack.Remove(activity);
                var below = CurrentActivity;
                if (wasCurrent && below != null)
                {
                    below.PerformStart();
                    below.PerformResume();
                    Record($"activity: {below.GetType().Name}");
                }

                Destroy(activity);
            });
        }

        private static void Destroy(Activity activity)
        {
            lock (Stack) Stack.Remove(activity);
            activity.PerformPause();
            activity.PerformStop();
            activity.PerformDestroy();
        }

        internal static void Register(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Receivers) Receivers.Add((receiver, filter));
            if (filter.Action == ConnectivityChange)
            {
                // Connectivity is a sticky broadcast: a new receiver gets the current state at once.
                var intent = new Intent(ConnectivityChange);
                Post(() => receiver.OnReceive(Application, intent));
            }
        }

        private static void Broadcast(Intent intent) => Post(() =>
        {
            List<BroadcastReceiver> matching;
            lock (Receivers) matching = Receivers.Where(r => r.Filter.Action == intent.Action).Select(r => r.Receiver).ToList();
            foreach (var receiver in matching)
            {
                receiver.OnReceive(Application, intent);
            }
        });

        internal static bool IsGranted(string permission)
        {
            lock (Granted) return Granted.Contains(permission);
        }

        /// <summary>
        /// Answers a runtime permission request as a user who allows everything the manifest asks for.
        /// </summary>
        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => Post(() =>
        {
            var results = permissions.Select(p => ResourceStore.Manifest.Permissions.Contains(p) ? Content.PM.Permission.Granted : Content.PM.Permission.Denied).ToArray();
            lock (Granted) Granted.UnionWith(permissions.Where((p, i) => results[i] == Content.PM.Permission.Granted));
            activity.OnRequestPermissionsResult(requestCode, permissions, results);
        });

        internal static string Folder(string name)
        {
            var path = Path.Combine(DataFolder, name);
            Directory.CreateDirectory(path);
            return path;
        }
    }

    /// <summary>
    /// The main looper: one thread pumping a queue, and the SynchronizationContext the app's awaits come back to.
    /// </summary>
    internal sealed class UiThread : SynchronizationContext
    {
        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(300);
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Thread thread;
        private int pending;
        private int operations;
        private volatile bool stopped;

        public UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "UI thread" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

        public override void OperationStarted() => Interlocked.Increment(ref operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        public override SynchronizationContext CreateCopy() => this;

        public bool Enqueue(Action action)
        {
            Interlocked.Increment(ref pending);
            try
            {
                queue.Add(action);
                return true;
            }
            catch (InvalidOperationException)
            {
                // The process was stopped; late continuations are dropped.
                Interlocked.Decrement(ref pending);
                return false;
            }
        }

        public void Invoke(Action action)
        {
            if (IsCurrent)
            {
                action();
                return;
            }

            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                if (!Enqueue(() =>
                    {
                        try
                        {
                            action();
                        }
                        catch (Exception e)
                        {
                            error = e;
                        }
                        finally
                        {
                            done.Set();
                        }
                    }))
                {
                    throw new InvalidOperationException("The app is not running");
                }

                while (!done.Wait(100))
                {
                    if (stopped)
                    {
                        throw new InvalidOperationException("The app is not running");
                    }
                }
            }

            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public bool WaitIdle(TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            var idleSince = DateTime.UtcNow;
            while (DateTime.UtcNow - idleSince < Quiet)
            {
                if (Volatile.Read(ref pending) > 0 || Volatile.Read(ref operations) > 0 || ThreadPool.PendingWorkItemCount > 0)
                {
                    idleSince = DateTime.UtcNow;
                }

                if (DateTime.UtcNow > end)
                {
                    return false;
                }

                Thread.Sleep(10);
            }

            return true;
        }

        public void Stop()
        {
            stopped = true;
            queue.CompleteAdding();
            thread.Join(TimeSpan.FromSeconds(5));
        }

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    if (!stopped)
                    {
                        action();
                    }
                }
                catch (Exception e)
                {
                    // On a phone the app would die here; the device reports it and goes on.
                    AndroidHost.Record($"crash: {(e is TargetInvocationException t ? t.InnerException : e)}");
                }
                finally
                {
                    Interlocked.Decrement(ref pending);
                }
            }
        }
    }
}
