/*
 * Carries one inspection category: its sort position, duplicate, optional and not-applicable
 * flags, the questions it holds directly or through question groups, and optional settings kept as
 * nullable IDs and strings with a PEDB prefix.
 */
using System.Collections.Generic;

namespace Spotter.Contracts
{
    public class CategoryContract
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int SortOrder { get; set; }

        /// <summary>
        /// AllowDuplicates and IsDuplicate are separate bools that default to false; nothing in
        /// this class ties one to the other.
        /// </summary>
        public bool AllowDuplicates { get; set; }

        public bool IsDuplicate { get; set; }

        public bool IsOptional { get; set; }

        public bool IsNotApplicable { get; set; }

        /// <summary>
        /// Questions and QuestionGroups have no initializer, so each stays null until a caller
        /// assigns a list.
        /// </summary>
        public List<QuestionContract> Questions { get; set; }

        public List<QuestionGroupContract> QuestionGroups { get; set; }

        public string ReviewUrl{ get; set; }

        public int? PEDBConnectionID { get; set; }

        public int? PEDBExportTableID { get; set; }

        public string PEDBParentKeyField { get; set; }

        public string SubFieldReport { get; set; }
    }
}
