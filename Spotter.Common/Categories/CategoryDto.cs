/*
 * Category data joining a name and sort order, four behaviour flags, created and modified
 * timestamps, an inspection count, optional PEDB export settings, a deleted flag and a sub-field
 * report string.
 */
using System;

namespace Spotter.Common.Categories
{
    public class CategoryDto
    {
        public string Name { get; set; }
        public int Id { get; set; }
        public int SortOrder { get; set; }

        public bool IsOptional { get; set; }
        public bool AllowDuplicates { get; set; }
        public bool IsDuplicate { get; set; }
        public bool IsNotApplicable { get; set; }

        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }

        public int InspectionCount { get; set; }

        /// <summary>
        /// The two PEDB ids are nullable and the key field is a reference, so a category can carry
        /// no export settings at all.
        /// </summary>
        public int? PEDBConnectionID { get; set; }
        public int? PEDBExportTableID { get; set; }
        public string PEDBParentKeyField { get; set; }

        public bool IsDeleted { get; set; }

        public string SubFieldReport { get; set; }
    }
}
