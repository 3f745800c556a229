// Stands in for Android, Android.OS, Android.Runtime, Android.Util, Android.Net, Android.Provider and
// Android.Support.V4 of Xamarin.Android's Mono.Android (and its support library): manifest constants, bundles,
// the build version, external storage, the resource id manager, display metrics, URIs, connectivity, the media
// store's capture actions and runtime permissions.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.StandIn;

namespace Android
{
    public sealed class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.OS
{
    public interface IParcelable
    {
    }

    public sealed class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, string> values;

        internal Bundle(Dictionary<string, string> values)
        {
            this.values = values;
        }

        public Java.Lang.Object Get(string key) => values.TryGetValue(key, out var value) ? new Java.Lang.Wrapper(value) : null;
    }

    public enum BuildVersionCodes
    {
        M = 23
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The device runs Android 9 (API 28), so runtime permissions apply.
            /// </summary>
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)28;

            /// <summary>
            /// The user-visible version of that Android.
            /// </summary>
            public static string Release => "9";
        }
    }

    public static class Environment
    {
        /// <summary>
        /// The device's shared storage: sdcard/ in the data folder.
        /// </summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(AndroidHost.Folder("sdcard"));
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    /// <summary>
    /// Names the app's Resource class; Xamarin's build puts it on the app assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }

        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        private static bool done;

        /// <summary>
        /// Once per process, calls the app's Resource.UpdateIdValues(), which gives library resource ids the app's values.
        /// </summary>
        public static void UpdateIdValues()
        {
            if (done)
            {
                return;
            }

            done = true;
            ResourceStore.ResourceClass().GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?.Invoke(null, null);
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float ScaledDensity { get; set; }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.Path).AbsoluteUri);

        /// <summary>
        /// The decoded path: a file URI's file.
        /// </summary>
        public string Path => new System.Uri(text).LocalPath;

        public override string ToString() => text;
    }

    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(bool connected)
        {
            IsConnected = connected;
        }

        public bool IsConnected { get; }
    }

    /// <summary>
    /// The device has Wi-Fi and no mobile radio; Wi-Fi is connected while AndroidHost.Online is true.
    /// </summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => AndroidHost.Online ? new NetworkInfo(true) : null;

        public NetworkInfo GetNetworkInfo(ConnectivityType networkType) => networkType == ConnectivityType.Wifi ? new NetworkInfo(AndroidHost.Online) : null;
    }
}

namespace Android.Provider
{
    /// <summary>
    /// The actions of the phone's camera and sound recorder, which the device answers (camera FILE).
    /// </summary>
    public sealed class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";

        public const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";

        public const string ExtraOutput = "output";

        public sealed class Audio
        {
            public sealed class Media
            {
                public const string RecordSoundAction = "android.provider.MediaStore.RECORD_SOUND";
            }
        }
    }

    /// <summary>
    /// The phone's settings: the app's own page there, which the device prints when opened.
    /// </summary>
    public sealed class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission) => AndroidHost.IsGranted(permission) ? Permission.Granted : Permission.Denied;
    }
}

namespace Android.Support.V4.App
{
    public class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        /// <summary>
        /// The user answers at once, allowing what the manifest lists; the activity gets OnRequestPermissionsResult.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => AndroidHost.RequestPermissions(activity, permissions, requestCode);
    }
}
