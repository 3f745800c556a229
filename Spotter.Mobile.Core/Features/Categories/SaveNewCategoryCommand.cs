/*
 * Prepares a category for first save. It sets its timestamps and saves each question as new, along
 * with the dependent and additional questions one level below it. The ResetAnswers flag from the
 * request is passed to every question save.
 */
using System;
using Torvevik.Core.Common.Commands;
using Spotter.Mobile.Core.Features.Questions;

namespace Spotter.Mobile.Core.Features.Categories
{
    public class SaveNewCategoryCommand : ICommand
    {
        public SaveNewCategoryCommand(Category category)
        {
            Category = category;
            // Answers are kept by default; the copy command sets this to true.
            ResetAnswers = false;
        }

        public Category Category { get; set; }
        public bool ResetAnswers { get; set; }
    }

	public class SaveNewCategoryCommandHandler : ICommandHandler<SaveNewCategoryCommand>
    {
        private readonly ICommandHandler<SaveNewQuestionCommand> saveNewQuestionHandler;

        public SaveNewCategoryCommandHandler(ICommandHandler<SaveNewQuestionCommand> saveNewQuestionHandler)
        {
            this.saveNewQuestionHandler = saveNewQuestionHandler;
        }

        public CommandResultBase Execute(SaveNewCategoryCommand request)
        {
            // The chained assignment gives Created and Modified the identical UTC instant.
            request.Category.Created = request.Category.Modified = DateTime.UtcNow;

            // An empty Questions list leaves only the timestamps changed. Only one level is
            // walked, so dependent or additional questions of dependent or additional questions
            // are not saved here.
            foreach (var question in request.Category.Questions)
            {
                saveNewQuestionHandler.Execute(new SaveNewQuestionCommand(question) { ResetAnswers = request.ResetAnswers });

                // DependentQuestions and AdditionalQuestions are enumerated directly, so each
                // question must have both lists non-null.
                foreach (var dependentQuestion in question.DependentQuestions)
                {
                    saveNewQuestionHandler.Execute(new SaveNewQuestionCommand(dependentQuestion) { ResetAnswers = request.ResetAnswers });
                }

                foreach (var additionalQuestion in question.AdditionalQuestions)
                {
                    saveNewQuestionHandler.Execute(new SaveNewQuestionCommand(additionalQuestion) { ResetAnswers = request.ResetAnswers });
                }
            }

            return new CommandResultBase();
        }
    }
}
