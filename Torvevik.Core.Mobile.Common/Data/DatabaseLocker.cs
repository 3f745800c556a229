/*
 * Holds the single lock object that every DataContext operation synchronises on.
 */
namespace Torvevik.Core.Mobile.Common.Data
{
    static class DatabaseLocker
    {
        public static object SyncRoot = new object();
    }

}
