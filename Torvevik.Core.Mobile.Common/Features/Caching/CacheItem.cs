/*
 * Cache row: an auto-numbered Id, a Key the database keeps unique, a string Value, its UTC write
 * time and an optional UTC expiry.
 */
using System;
using Torvevik.Core.Common.Data;
using SQLite.Net.Attributes;

namespace Torvevik.Core.Mobile.Common.Features.Caching
{
    public class CacheItem : IIdentifiable
    {
        #region Properties

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [Unique]
        public string Key { get; set; }

        public string Value { get; set; }

        public DateTime InsertDateUtc { get; set; }

        public DateTime? ExpireDateUtc { get; set; }

        #endregion
    }
}
