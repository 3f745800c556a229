/*
 * Contract for a typed SQLite store: read a snapshot, save by insert-or-update, delete, and
 * bracket work in a transaction.
 */
using System.Linq;
using Torvevik.Core.Common.Data;

namespace Torvevik.Core.Mobile.Common.Data
{
    public interface IDbContext
    {
        IQueryable<T> Set<T>() where T : class, IIdentifiable, new();
        void Save<T>(T item) where T : class, IIdentifiable, new();
        void Delete<T>(T item) where T : class, IIdentifiable;

        void BeginTransaction();
        void CommitTransaction();
    }
}
