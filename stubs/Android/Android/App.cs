// Stands in for Android.App of Xamarin.Android's Mono.Android: the application, activities and (dialog)
// fragments with the lifecycle calls the app relies on. The activity stack itself is kept by AndroidHost.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public class Application : Context
    {
        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        public static Context Context => AndroidHost.Application;

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Context
    {
        private FragmentManager fragmentManager;
        private bool started;
        private bool resumed;

        internal bool Finishing;

        internal View Content { get; private set; }

        public virtual FragmentManager FragmentManager => fragmentManager ??= new FragmentManager(this);

        public virtual LayoutInflater LayoutInflater => new LayoutInflater(this);

        public virtual IWindowManager WindowManager => new WindowManager();

        public virtual void SetContentView(int layoutResID)
        {
            Content = LayoutInflater.Inflate(layoutResID, null);
        }

        public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);

        public virtual void Finish() => AndroidHost.Finish(this);

        public void RunOnUiThread(Action action) => AndroidHost.RunOnUiThread(action);

        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// Hands the intent to the phone's app for it (the camera, the recorder, the gallery); its answer comes
        /// back through OnActivityResult with the request code.
        /// </summary>
        public virtual void StartActivityForResult(Intent intent, int requestCode) => AndroidHost.StartActivityForResult(this, intent, requestCode);

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>
        /// OnCreate always gets a null bundle here, whereas Android passes the saved state when it
        /// re-creates an activity.
        /// </summary>
        internal void PerformCreate() => OnCreate(null);

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        internal void PerformStart()
        {
            started = true;
            OnStart();
        }

        internal void PerformResume()
        {
            resumed = true;
            OnResume();
            foreach (var fragment in FragmentManager.Added.ToList())
            {
                fragment.PerformResume();
            }
        }

        internal void PerformPause()
        {
            if (!resumed)
            {
                return;
            }

            resumed = false;
            foreach (var fragment in FragmentManager.Added.ToList())
            {
                fragment.PerformPause();
            }

            OnPause();
        }

        internal void PerformStop()
        {
            if (!started)
            {
                return;
            }

            started = false;
            foreach (var fragment in FragmentManager.Added.ToList())
            {
                fragment.PerformStop();
            }

            OnStop();
        }

        internal void PerformDestroy()
        {
            // Fragments are dropped with no callback of their own, whereas Android destroys and
            // detaches each one.
            FragmentManager.Added.Clear();
            OnDestroy();
        }

        internal bool IsResumed => resumed;
    }

    public class Fragment : Java.Lang.Object
    {
        private bool started;
        private bool resumed;

        internal FragmentManager Manager;

        internal string Tag;

        internal View View;

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public void StartActivity(Intent intent)
        {
            if (Manager == null)
            {
                // This throws InvalidOperationException here, whereas Android throws
                // IllegalStateException for an unattached fragment.
                throw new InvalidOperationException($"Fragment {GetType().Name} not attached to Activity");
            }

            Manager.Activity.StartActivity(intent);
        }

        /// <summary>
        /// Attaches to the activity and creates the view (placed in the container with that id, if any).
        /// </summary>
        internal virtual void Attach(FragmentManager manager, int containerViewId, string tag)
        {
            Manager = manager;
            Tag = tag;
            manager.Added.Add(this);
            var container = containerViewId != 0 ? manager.Activity.FindViewById<ViewGroup>(containerViewId) : null;
            View = OnCreateView(manager.Activity.LayoutInflater, container, null);
            if (container != null && View != null)
            {
                container.AddView(View);
            }

            started = true;
            if (manager.Activity.IsResumed)
            {
                PerformResume();
            }
        }

        internal void Detach()
        {
            if (Manager == null)
            {
                return;
            }

            PerformPause();
            PerformStop();
            Manager.Added.Remove(this);
            Manager = null;
        }

        internal void PerformResume()
        {
            started = true;
            if (!resumed)
            {
                resumed = true;
                OnResume();
            }
        }

        internal void PerformPause()
        {
            if (resumed)
            {
                resumed = false;
                OnPause();
            }
        }

        internal void PerformStop()
        {
            if (started)
            {
                started = false;
                OnStop();
            }
        }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        /// <summary>
        /// When false, the back key leaves the dialog open.
        /// </summary>
        public bool Cancelable { get; set; } = true;

        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            transaction.Add(this, tag);
            return transaction.Commit();
        }

        public virtual void Dismiss() => AndroidHost.RunOnUiThread(Detach);

        internal override void Attach(FragmentManager manager, int containerViewId, string tag)
        {
            // The dialog and its window exist before OnCreateView, as DialogFragment's own onCreateDialog makes them.
            Dialog = new Dialog();
            base.Attach(manager, containerViewId, tag);
            AndroidHost.Record($"dialog: {GetType().Name}");
        }
    }

    public class Dialog : Java.Lang.Object
    {
        internal string Title;

        public Window Window { get; } = new Window();

        public void SetTitle(string title) => Title = title;
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly Activity Activity;

        internal readonly List<Fragment> Added = new List<Fragment>();

        internal FragmentManager(Activity activity)
        {
            Activity = activity;
        }

        internal DialogFragment TopDialog => Added.OfType<DialogFragment>().LastOrDefault();

        public virtual FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public virtual Fragment FindFragmentByTag(string tag) => Added.LastOrDefault(f => f.Tag == tag);
    }

    /// <summary>
    /// Operations are carried out on the UI thread after Commit, as Android schedules them.
    /// </summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager manager;
        private readonly List<Action> operations = new List<Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public virtual FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            operations.Add(() => fragment.Attach(manager, containerViewId, null));
            return this;
        }

        internal void Add(Fragment fragment, string tag) => operations.Add(() => fragment.Attach(manager, 0, tag));

        public virtual FragmentTransaction Remove(Fragment fragment)
        {
            operations.Add(fragment.Detach);
            return this;
        }

        /// <summary>
        /// The back key dismisses the top dialog whether or not its transaction went on the back stack.
        /// </summary>
        public virtual FragmentTransaction AddToBackStack(string name) => this;

        /// <summary>
        /// This always returns -1, as no back stack entry is ever recorded, whereas Android returns
        /// the entry's id after AddToBackStack. A second Commit here runs the operations again,
        /// whereas Android throws because commit was already called.
        /// </summary>
        public virtual int Commit()
        {
            AndroidHost.Post(() => operations.ForEach(o => o()));
            return -1;
        }
    }
}
