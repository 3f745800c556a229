/*
 * A second SQLite store behaving exactly like DataContext, under its own interface so it registers
 * separately.
 */
using Torvevik.Core.Common.Data;
using SQLite.Net;
using SQLite.Net.Interop;

namespace Torvevik.Core.Mobile.Common.Data
{
    public class CacheContext : DataContext, ICacheContext
    {
        public CacheContext(ISQLitePlatform platform, string dbName, SQLiteOpenFlags? sqliteFlags) : base(platform, dbName, sqliteFlags)
        {
        }
    }
}
