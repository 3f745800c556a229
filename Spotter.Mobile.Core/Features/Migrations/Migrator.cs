/*
 * Runs the registered data migrations in list order, skipping any whose MigrationId already has a
 * Migration row. A row is recorded only when a migration reports completion, so a migration that
 * returns false is tried again on the next Migrate call.
 */
namespace Spotter.Mobile.Core.Features.Migrations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public static class Migrator
    {
        private static readonly List<IMigration> migrations = new List<IMigration>
        {
            new RelateInspectionsToUser(),
            new InitializeHeaderExpansionDefaults(),
            new SetInspectionsOnDeviceFlag(),
            new SetSubmittedDates(),
            new SetInspectionIds(),
            new InitializeRouteHeaderExpansionDefaults()
        };

        public static async Task Migrate()
        {
            var db = App.Resolve<Torvevik.Core.Mobile.Common.Data.IDbContext>();
            // This snapshot is read once before the loop, so rows saved during the loop are not
            // seen until the reload below.
            var executedMigrations = db.Set<Migration>().ToList();

            foreach (var migration in migrations)
            {
                // Execute the migration if it has not had it execute
                if (!executedMigrations.Any(x => x.MigrationId == migration.MigrationId))
                {
                    App.Logger.Track("Running migration", "Migration", migration.MigrationId);
                    var complete = await migration.Migrate();

                    if (complete)
                    {
                        // RunDate is stored in device local time, not UTC.
                        db.Save(new Migration() { MigrationId = migration.MigrationId, RunDate = DateTime.Now });
                    }
                }
            }

            // reload the executed migrations
            executedMigrations = db.Set<Migration>().ToList();

            // Logs when every stored row's id belongs to a registered migration. An empty table
            // also passes, since All is true when there are no elements.
            if (executedMigrations.All(x => migrations.Select(y => y.MigrationId).Contains(x.MigrationId)))
            {
                App.Logger.Track("No migrations");
            }
        }
    }
}
