/*
 * Duplicates a category inside an inspection. AutoMapper creates the copy, which is flagged as a
 * duplicate. The copy's questions are saved as new with their answers reset, then the whole
 * inspection is saved, and the copy is returned to the caller.
 */
using AutoMapper;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.IoC;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.Inspections;

namespace Spotter.Mobile.Core.Features.Categories
{
    public class CopyCategoryCommand : ICommand<Category>
	{
        public CopyCategoryCommand(Category category, Inspection inspection)
        {
            Category = category;
            Inspection = inspection;
        }

        public Category Category { get; set; }
        public Inspection Inspection { get; set; }
    }

    public class CopyCategoryCommandHandler : ICommandHandler<CopyCategoryCommand, Category>
    {
        private readonly ICommandHandler<SaveNewCategoryCommand> saveNewCategoryHandler;
        private readonly ICommandHandler<SaveInspectionCommand> saveInspectionHandler;

        public CopyCategoryCommandHandler(ICommandHandler<SaveNewCategoryCommand> saveNewCategoryHandler,
                                          ICommandHandler<SaveInspectionCommand> saveInspectionHandler)
        {
            this.saveInspectionHandler = saveInspectionHandler;
            this.saveNewCategoryHandler = saveNewCategoryHandler;
        }

        public CommandResultBase<Category> Execute(CopyCategoryCommand request)
        {
            // Mapper.Map with only a destination type builds a new Category from the configured
            // map, so the source category is left unmodified.
            var duplicateCategory = Mapper.Map<Category>(request.Category);
            duplicateCategory.IsDuplicate = true;

            // ResetAnswers is passed down to every question, dependent question and additional
            // question saved for the copy. This happens before the inspection save below.
            saveNewCategoryHandler.Execute(new SaveNewCategoryCommand(duplicateCategory) { ResetAnswers = true });
            // The inspection is saved after the category's questions, with true as the second
            // argument.
            saveInspectionHandler.Execute(new SaveInspectionCommand(request.Inspection, true));

            return duplicateCategory.AsResult();
        }
    }
}
