/*
 * Represents one inspection category as a SQLite row. Alongside the row it holds the category's
 * questions and question groups, which live only in memory.
 */
using System;
using System.Collections.Generic;
using Spotter.Mobile.Core.Features.Questions;
using SQLite.Net.Attributes;

namespace Spotter.Mobile.Core.Features.Categories
{
    public class Category
    {
        /// <summary>
        /// Both lists start empty and are never null. Handlers such as the new-category save can
        /// therefore enumerate Questions without a null check.
        /// </summary>
        public Category()
        {
            Questions = new List<Question>();
            this.QuestionGroups = new List<QuestionGroup>();
        }
        public int Id { get; set; }
        public int SortOrder { get; set; }
        public string Name { get; set; }
		public bool IsDuplicate { get; set; }
		public bool IsOptional { get; set; }
        public bool AllowDuplicates { get; set; }
        public bool IsNotApplicable { get; set; }
		public bool IsInfo { get; set; }
		public bool IsSubmit { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public int? PEDBConnectionID { get; set; }
        public int? PEDBExportTableID { get; set; }
        public string PEDBParentKeyField { get; set; }
        public string SubFieldReport { get; set; }

        /// <summary>
        /// SQLite.Net maps no column for Questions or QuestionGroups. They are neither stored nor
        /// loaded with the category row and must be filled and saved separately.
        /// </summary>
        [Ignore]
        public List<Question> Questions { get; set; }
        [Ignore]
        public List<QuestionGroup> QuestionGroups { get; set; }
    }
}
