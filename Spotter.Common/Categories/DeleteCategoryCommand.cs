/*
 * Command naming the category to delete by Id; unlike DeleteAnnouncementCommand it has no
 * IgnoreValidation attribute.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Common.Categories
{
    public class DeleteCategoryCommand : ICommand
    {
        public int Id { get; set; }
    }
}
