/*
 * Command naming the source category by Id, answered with a CategoryDto; its other fields match
 * SaveCategoryCommand, so the copy can take its own name, flags and PEDB settings.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Common.Categories
{
    public class CopyCategoryCommand : ICommand<CategoryDto>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsOptional { get; set; }
        public bool AllowDuplicates { get; set; }
        public int? PEDBConnectionID { get; set; }
        public int? PEDBExportTableID { get; set; }
        public string PEDBParentKeyField { get; set; }
        public string SubFieldReport { get; set; }
    }
}
