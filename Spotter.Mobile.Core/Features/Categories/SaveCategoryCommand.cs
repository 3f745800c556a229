/*
 * Stamps a category's Modified time in UTC and then saves the application's current inspection as
 * a whole. The category is persisted only as part of that inspection.
 */
using System;
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.Categories
{
    using Spotter.Mobile.Core.Features.Inspections;

    public class SaveCategoryCommand : ICommand
    {
        public SaveCategoryCommand(Category category)
        {
            Category = category;
        }

        public Category Category { get; set; }
    }

    public class SaveCategoryCommandHandler : ICommandHandler<SaveCategoryCommand>
    {
        private readonly ICommandHandler<SaveInspectionCommand> saveInspectionHandler;

        public SaveCategoryCommandHandler(ICommandHandler<SaveInspectionCommand> saveInspectionHandler)
        {
            this.saveInspectionHandler = saveInspectionHandler;
        }

        public CommandResultBase Execute(SaveCategoryCommand request)
        {
            request.Category.Modified = DateTime.UtcNow;
            // The save uses App.CurrentInspection rather than anything taken from the request. A
            // category that is not part of the current inspection gets its new timestamp in memory
            // but is not saved by this call.
            saveInspectionHandler.Execute(new SaveInspectionCommand(App.CurrentInspection, true));

            return new CommandResultBase();
        }
    }
}
