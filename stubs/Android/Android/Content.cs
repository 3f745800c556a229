// Stands in for Android.Content, Android.Content.PM and Android.Content.Res of Xamarin.Android's Mono.Android:
// contexts, intents, broadcast receivers, shared preferences (kept in files), the package manager (reading the
// app's AndroidManifest.xml) and resources (read from the app's Resources/ folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 32768,
        ClearTop = 67108864,
        NewTask = 268435456,
        SingleTop = 536870912
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";

        public const string InputMethodService = "input_method";

        private static readonly Resources SharedResources = new Resources();

        public virtual Context ApplicationContext => AndroidHost.Application;

        public virtual AssetManager Assets { get; } = new AssetManager();

        public virtual PackageManager PackageManager { get; } = new PackageManager();

        public virtual string PackageName => ResourceStore.Manifest.Package;

        public virtual Resources Resources => SharedResources;

        /// <summary>
        /// The app's private files folder.
        /// </summary>
        public virtual Java.IO.File FilesDir => new Java.IO.File(AndroidHost.Folder("files"));

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case "layout_inflater":
                    return new LayoutInflater(this);
                case ConnectivityService:
                    return new ConnectivityManager();
                case InputMethodService:
                    return new InputMethodManager();
                default:
                    // Names other than these three give null here, though Android provides many
                    // more services, such as window and notification.
                    return null;
            }
        }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            AndroidHost.Register(receiver, filter);
            // This is always null, whereas Android returns the current sticky broadcast matching
            // the filter, if there is one.
            return null;
        }

        public virtual void StartActivity(Intent intent) => AndroidHost.StartActivity(intent);
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        public const string ActionGetContent = "android.intent.action.GET_CONTENT";

        internal readonly Dictionary<string, IParcelable> Extras = new Dictionary<string, IParcelable>();

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }

        public Android.Net.Uri Data { get; }

        /// <summary>
        /// The MIME type asked for, as "image/*".
        /// </summary>
        internal string Type { get; private set; }

        internal Type Component { get; }

        internal ActivityFlags Flags { get; private set; }

        public virtual Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public virtual Intent SetType(string type)
        {
            // Data is kept here, whereas Android's setType clears any data set earlier.
            Type = type;
            return this;
        }

        public virtual Intent PutExtra(string name, IParcelable value)
        {
            Extras[name] = value;
            return this;
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action)
        {
            Action = action;
        }

        internal string Action { get; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();

        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor Remove(string key);

        bool Commit();
    }

    /// <summary>
    /// One preferences file per name, shared_prefs/NAME.xml in the data folder, in Android's own format.
    /// </summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        internal static readonly Dictionary<string, SharedPreferences> Open = new Dictionary<string, SharedPreferences>();

        private readonly string path;
        private readonly Dictionary<string, string> values;

        private SharedPreferences(string path)
        {
            this.path = path;
            // Only string entries are read. Android's file can also hold int, long, float, boolean
            // and set entries, which are dropped here and lost on the next Commit.
            values = File.Exists(path)
                ? XDocument.Load(path).Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value)
                : new Dictionary<string, string>();
        }

        internal static SharedPreferences Get(string name)
        {
            lock (Open)
            {
                if (!Open.TryGetValue(name, out var preferences))
                {
                    Open[name] = preferences = new SharedPreferences(System.IO.Path.Combine(AndroidHost.Folder("shared_prefs"), name + ".xml"));
                }

                return preferences;
            }
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        public string GetString(string key, string defValue)
        {
            lock (values) return values.TryGetValue(key, out var value) ? value : defValue;
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences preferences;
            private readonly Dictionary<string, string> changes = new Dictionary<string, string>();

            public Editor(SharedPreferences preferences)
            {
                this.preferences = preferences;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor Remove(string key)
            {
                changes[key] = null;
                return this;
            }

            public bool Commit()
            {
                lock (preferences.values)
                {
                    foreach (var change in changes)
                    {
                        if (change.Value == null)
                        {
                            preferences.values.Remove(change.Key);
                        }
                        else
                        {
                            preferences.values[change.Key] = change.Value;
                        }
                    }

                    new XDocument(new XElement("map", preferences.values.Select(v => new XElement("string", new XAttribute("name", v.Key), v.Value))))
                        .Save(preferences.path);
                }

                // This is always true, and a failed write throws from Save instead of returning
                // false as Android does.
                return true;
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MetaData = 128
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        SensorLandscape = 6
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public Bundle MetaData { get; set; }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// The application's meta-data (from &lt;application&gt;&lt;meta-data&gt; in the manifest) when asked for.
        /// </summary>
        public virtual ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            // Both methods ignore the package name and read this app's manifest, whereas Android
            // throws NameNotFoundException for an unknown package.
            var metaData = ResourceStore.Manifest.MetaData;
            return new ApplicationInfo
            {
                MetaData = flags.HasFlag(PackageInfoFlags.MetaData) && metaData.Count > 0 ? new Bundle(metaData) : null
            };
        }

        /// <summary>
        /// The package's android:versionName from the manifest.
        /// </summary>
        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            return new PackageInfo { VersionName = ResourceStore.Manifest.VersionName };
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The app ships no assets; typefaces made from it are placeholders.
    /// </summary>
    public class AssetManager : Java.Lang.Object
    {
    }

    public class Resources : Java.Lang.Object
    {
        public virtual string GetString(int id) => ResourceStore.Value("String", id);

        public virtual Color GetColor(int id) => Color.ParseColor(ResourceStore.Value("Color", id));

        /// <summary>
        /// Read from Resources/drawable/NAME.xml; a drawable with no file there is blank.
        /// </summary>
        public virtual Drawable GetDrawable(int id) => ResourceStore.Drawable(ResourceStore.Name("Drawable", id));

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
