/*
 * Removes a question from an inspection by reference. It is taken out of the Info list, out of
 * each category's Questions, and out of the dependent and additional lists of each question that
 * remains in those categories. The inspection is then saved through the injected save handler.
 */
using System.Collections.Generic;
using Torvevik.Core.Common.Commands;
using Spotter.Mobile.Core.Features.Categories;
using Spotter.Mobile.Core.Features.Inspections;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class DeleteQuestionCommandHandler : ICommandHandler<DeleteQuestionCommand>
    {
        private readonly ICommandHandler<SaveInspectionCommand> saveInspectionHandler;

        public DeleteQuestionCommandHandler(ICommandHandler<SaveInspectionCommand> saveInspectionHandler)
        {
            this.saveInspectionHandler = saveInspectionHandler;
        }

        public CommandResultBase Execute(DeleteQuestionCommand request)
        {
            // List.Remove uses Equals, and Question does not override it, so only this exact
            // instance is removed and no copy with the same Id is touched.
            request.Inspection.Info.Remove(request.Question);

            foreach (var category in request.Inspection.Categories)
            {
                category.Questions.Remove(request.Question);

                // Only one level of nesting is visited; questions inside the dependent or
                // additional lists are not searched further.
                foreach (var question in category.Questions)
                {
                    question.DependentQuestions.Remove(request.Question);
                    question.AdditionalQuestions.Remove(request.Question);
                }
            }

            saveInspectionHandler.Execute(new SaveInspectionCommand(request.Inspection, true));

            return new CommandResultBase();
        }
    }
}
