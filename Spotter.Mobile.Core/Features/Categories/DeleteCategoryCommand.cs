/*
 * Removes a category from an inspection's category list and then saves that inspection through the
 * inspection save handler.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.IoC;
namespace Spotter.Mobile.Core.Features.Categories
{
    using Spotter.Mobile.Core.Features.Inspections;

    public class DeleteCategoryCommand : ICommand
    {
        public DeleteCategoryCommand(Category category, Inspection inspection)
        {
            Category = category;
            Inspection = inspection;
        }

        public Category Category { get; set; }
        public Inspection Inspection { get; set; }
    }
    public class DeleteCategoryCommandHandler : ICommandHandler<DeleteCategoryCommand>
    {
        private readonly ICommandHandler<SaveInspectionCommand> saveInspectionHandler;

        public DeleteCategoryCommandHandler(ICommandHandler<SaveInspectionCommand> saveInspectionHandler)
        {
            this.saveInspectionHandler = saveInspectionHandler;
        }

        public CommandResultBase Execute(DeleteCategoryCommand request)
        {
            // Category does not override Equals, so Remove finds the category by reference. The
            // exact instance held in Inspection.Categories must be passed. If the category is
            // absent, the list is unchanged but the inspection is still saved.
            request.Inspection.Categories.Remove(request.Category);
            // The save runs after the removal, so the persisted inspection no longer contains the
            // category.
            saveInspectionHandler.Execute(new SaveInspectionCommand(request.Inspection, true));

            return new CommandResultBase();

        }
    }
}
