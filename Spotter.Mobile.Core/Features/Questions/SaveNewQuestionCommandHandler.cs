/*
 * Prepares a question for saving by setting Created and Modified to the same UTC time. When asked,
 * it also clears the answer, media and not-applicable state, then fills a type-specific default
 * answer credited to App.UserId. In every case it finally recomputes the flag through the
 * slider-flag handler.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Torvevik.Core.Common.Commands;
using Spotter.Common.Questions;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class SaveNewQuestionCommandHandler : ICommandHandler<SaveNewQuestionCommand>
    {
        private readonly ICommandHandler<SetSliderFlagCommand> setSliderFlagHandler;

        public SaveNewQuestionCommandHandler(ICommandHandler<SetSliderFlagCommand> setSliderFlagHandler)
        {
            this.setSliderFlagHandler = setSliderFlagHandler;
        }

        public CommandResultBase Execute(SaveNewQuestionCommand request)
        {
            // A single timestamp is assigned to both, so Created equals Modified.
            request.Question.Created = request.Question.Modified = DateTime.UtcNow;

            if (request.ResetAnswers)
            {
                request.Question.Answer = null;

                // ToList takes a copy first, so removing items from Media does not break the
                // running enumeration.
                foreach (var media in request.Question.Media.ToList())
                {
                    request.Question.Media.Remove(media);
                }

                request.Question.IsNotApplicable = false;

                SetDefaultAnswer(request.Question);
            }

            // Runs even without a reset, so the flag always follows whatever answer the question
            // now holds.
            setSliderFlagHandler.Execute(new SetSliderFlagCommand(request.Question));

            return new CommandResultBase();
        }

        private void SetDefaultAnswer(Question question)
        {
            // Types without a case, or without a default set, leave Answer null and AnsweredById
            // unchanged.
            switch (question.Type)
            {
                case QuestionType.MultipleChoice:
                    var options = question.MultipleChoiceOptions.Where(x => x.IsDefault).ToList();

                    if (options.Any())
                    {
                        question.AnsweredById = App.UserId;
                        // All default options are joined; for example, defaults "Red" and "Blue"
                        // give "Red##||##Blue". With no default options, the answer stays null.
                        question.Answer = string.Join("##||##", options.Select(x => x.Text));
                    }

                    break;

                case QuestionType.DateTime:
                    if (question.DateDefaultDate != null && question.DateDefaultDate.HasValue)
                    {
                        question.AnsweredById = App.UserId;
                        // The "g" format uses the current culture's short date and short time, so
                        // seconds are dropped.
                        question.Answer = question.DateDefaultDate.Value.ToString("g");
                    }

                    break;

                case QuestionType.Text:
                    if (!string.IsNullOrEmpty(question.TextDefaultValue))
                    {
                        question.AnsweredById = App.UserId;
                        question.Answer = question.TextDefaultValue;
                    }
                    
                    break;

                case QuestionType.YesNo:
                case QuestionType.Checkbox:
                    // Yes is checked first, so it wins when both defaults are true.
                    if (question.YesNoDefaultToYes != null && question.YesNoDefaultToYes.Value)
                    {
                        question.AnsweredById = App.UserId;
                        question.Answer = question.YesNoYesLabel;
                    }
                    else if (question.YesNoDefaultToNo != null && question.YesNoDefaultToNo.Value)
                    {
                        question.AnsweredById = App.UserId;
                        question.Answer = question.YesNoNoLabel;
                    }

                    break;

                case QuestionType.Slider:
                    if (question.SliderDefaultValue.HasValue)
                    {
                        question.AnsweredById = App.UserId;
                        // Uses the current culture, as does the double.Parse that reads the answer
                        // back; for example, 2.5 may become "2.5" or "2,5".
                        question.Answer = question.SliderDefaultValue.Value.ToString();
                    }

                    break;
            }
        }
    }
}
