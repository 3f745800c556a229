// Stands in for SQLite.Net-PCL's SQLite.Net.Interop (open flags and the platform handle).
namespace SQLite.Net.Interop
{
    /// <summary>
    /// SQLite's own open flag values, as sqlite-net-pcl takes them.
    /// </summary>
    public enum SQLiteOpenFlags
    {
        ReadWrite = 2,
        Create = 4,
        FullMutex = 0x10000
    }

    /// <summary>
    /// The native SQLite binding of a platform; sqlite-net-pcl brings its own, so nothing is read
    /// from it.
    /// </summary>
    public interface ISQLitePlatform
    {
    }
}

namespace SQLite.Net.Platform.XamarinAndroid
{
    /// <summary>
    /// Stands in for the Xamarin.Android platform class the app registers as ISQLitePlatform.
    /// </summary>
    public class SQLitePlatformAndroid : Interop.ISQLitePlatform
    {
    }
}
