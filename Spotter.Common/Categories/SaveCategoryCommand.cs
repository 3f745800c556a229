/*
 * Command to create or update a category, answered with a CategoryDto; fields the DTO has but this
 * lacks, such as SortOrder, timestamps, InspectionCount and IsDeleted, cannot be set through it.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Common.Categories
{
    public class SaveCategoryCommand : ICommand<CategoryDto>
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public bool IsOptional { get; set; }
        public bool AllowDuplicates { get; set; }
        public int? PEDBConnectionID { get; set; }
        public int? PEDBExportTableID { get; set; }
        public string PEDBParentKeyField { get; set; }
        public string SubFieldReport { get; set; }
    }
}
