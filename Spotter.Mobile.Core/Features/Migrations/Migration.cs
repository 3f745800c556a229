/*
 * Stored record of a completed migration: its MigrationId, when it ran, and an auto-incremented
 * SQLite primary key.
 */
namespace Spotter.Mobile.Core.Features.Migrations
{
    using System;
    using Torvevik.Core.Common.Data;
    using SQLite.Net.Attributes;

    public class Migration : IIdentifiable
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public DateTime RunDate { get; set; }

        public string MigrationId { get; set; }
    }
}
