/*
 * Wraps one SQLite connection with typed reads, insert-or-update saves, deletes and explicit
 * transactions. Every operation takes the static DatabaseLocker lock, so calls on this store and
 * on the cache store are serialised against each other. Each data call first creates its table if
 * needed.
 */
using System.Linq;
using Torvevik.Core.Common.Data;
using SQLite.Net;
using SQLite.Net.Interop;

namespace Torvevik.Core.Mobile.Common.Data
{
    public class DataContext : IDbContext
    {
        private readonly SQLiteConnection connection;

        public DataContext(ISQLitePlatform platform, string dbName, SQLiteOpenFlags? sqliteFlags)
        {
            // With no flags the library's default open mode is used.
            connection = sqliteFlags.HasValue ? new SQLiteConnection(platform, dbName, sqliteFlags.Value) : new SQLiteConnection(platform, dbName);
        }

        /// <summary>
        /// CreateTable runs on each call, so a table exists on first use with no migration step. The
        /// rows are read inside the lock, so the set is a snapshot.
        /// </summary>
        public IQueryable<T> Set<T>() where T : class, IIdentifiable, new()
        {
            lock (DatabaseLocker.SyncRoot)
            {
                connection.CreateTable<T>();
                return connection.Table<T>().ToList().AsQueryable();
            }
        }

        public void Save<T>(T item) where T : class, IIdentifiable, new()
        {
            lock (DatabaseLocker.SyncRoot)
            {
                connection.CreateTable<T>();
                // Id 0 always inserts; otherwise a row with the same Id means update. Example: Id
                // 7 with no row 7 inserts, while Id 7 with row 7 present updates it.
                if (item.Id == 0 || connection.Table<T>().All(x => x.Id != item.Id))
                {
                    connection.Insert(item);
                }
                else
                {
                    connection.Update(item);
                }
            }
        }

        /// <summary>
        /// Delete matches the row by the item's primary key.
        /// </summary>
        public void Delete<T>(T item) where T : class, IIdentifiable
        {
            lock (DatabaseLocker.SyncRoot)
            {
                connection.CreateTable<T>();
                connection.Delete(item);
            }
        }

        /// <summary>
        /// The lock covers only the start call; the transaction stays open across later calls until
        /// CommitTransaction.
        /// </summary>
        public void BeginTransaction()
        {
            lock (DatabaseLocker.SyncRoot)
            {
                connection.BeginTransaction();
            }
        }

        public void CommitTransaction()
        {
            lock (DatabaseLocker.SyncRoot)
            {
                connection.Commit();
            }
        }
    }
}
