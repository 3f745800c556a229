// Stands in for SQLite.Net-PCL's SQLite.Net.SQLiteConnection: the same constructors, handing the
// connection on to sqlite-net-pcl's SQLite.SQLiteConnection.
using SQLite.Net.Interop;

namespace SQLite.Net
{
    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(ISQLitePlatform platform, string databasePath)
            : this(platform, databasePath, Interop.SQLiteOpenFlags.ReadWrite | Interop.SQLiteOpenFlags.Create)
        {
        }

        public SQLiteConnection(ISQLitePlatform platform, string databasePath, Interop.SQLiteOpenFlags openFlags)
            : base(databasePath, (SQLite.SQLiteOpenFlags)openFlags)
        {
        }

        /// <summary>
        /// sqlite-net reads its own PrimaryKey and AutoIncrement attributes by exact type, so the
        /// SQLite.Net ones are handed on as its matching create flags (an implicit key is the
        /// property named Id). Ignore and Unique derive from sqlite-net's and are read directly.
        /// </summary>
        public new CreateTableResult CreateTable<T>()
        {
            var key = typeof(T).GetProperty("Id");
            var flags = CreateFlags.None;
            if (key != null && key.IsDefined(typeof(Attributes.PrimaryKeyAttribute), true))
            {
                flags |= CreateFlags.ImplicitPK;
                if (key.IsDefined(typeof(Attributes.AutoIncrementAttribute), true))
                {
                    flags |= CreateFlags.AutoIncPK;
                }
            }
            return CreateTable(typeof(T), flags);
        }
    }
}
