/*
 * Recomputes a question's Flag from its current answer. It resets to Flag.None, then chooses by
 * type only when the question is answered and applicable. Multiple-choice takes the highest flag
 * among the chosen options, slider the flag of the last matching range, and yes/no or checkbox the
 * flag tied to the matching label. Other types keep None.
 */
using System;
using System.Linq;
using Torvevik.Core.Common.Commands;
using Spotter.Common.Questions;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class SetSliderFlagCommandHandler : ICommandHandler<SetSliderFlagCommand>
    {
        public CommandResultBase Execute(SetSliderFlagCommand request)
        {
            // Reset
            request.Question.Flag = Flag.None;

            if (string.IsNullOrEmpty(request.Question.Answer) || request.Question.IsNotApplicable)
            {
                return new CommandResultBase();
            }

            switch (request.Question.Type)
            {
                case QuestionType.MultipleChoice:
                    // Find multiple choice flags
                    var answers = GetMultiAnswers(request.Question);
                    // Options match on exact text, so any number of options sharing an answer's
                    // text all contribute.
                    var options = request.Question.MultipleChoiceOptions.Where(x => answers.Any(y => y == x.Text));

                    if (options != null && options.ToList().Count > 0)
                    {
                        var flags = options.Select(x => x.Flag);
                        // Enums sort by their underlying value, so the option flag with the
                        // largest value wins.
                        var flagValue = flags.OrderByDescending(x => x).FirstOrDefault();

                        request.Question.Flag = flagValue;
                    }

                    break;
                case QuestionType.Slider:
                    // Find slider flags
                    foreach (var flag in request.Question.SliderFlags)
                    {
                        // Parsed inside the loop, so an empty SliderFlags list never parses the
                        // answer; a non-numeric answer throws here.
                        var value = double.Parse(request.Question.Answer);

                        // Inclusive bounds, and later ranges overwrite earlier ones; for example,
                        // with ranges 0–5 and 5–10 and an answer of 5, the second range's flag is
                        // kept.
                        if (value >= flag.MinValue && value <= flag.MaxValue)
                        {
                            request.Question.Flag = flag.Flag;
                        }
                    }

                    break;
                case QuestionType.Checkbox:
                case QuestionType.YesNo:
                    // Find y/n flag
                    if (request.Question.Answer == request.Question.YesNoYesLabel)
                    {
                        request.Question.Flag = request.Question.YesNoYesFlag.HasValue ? request.Question.YesNoYesFlag.Value : Flag.None;
                    }
                    // If both labels are equal, the no flag overwrites the yes flag.
                    if (request.Question.Answer == request.Question.YesNoNoLabel)
                    {
                        request.Question.Flag = request.Question.YesNoNoFlag.HasValue ? request.Question.YesNoNoFlag.Value : Flag.None;
                    }

                    break;
                default:
                    break;
            }

            return new CommandResultBase();
        }

        /// <summary>
        /// Splits on "##||##" and keeps empty entries. A null answer gives an empty array, though
        /// Execute returns before this for empty answers.
        /// </summary>
        protected string[] GetMultiAnswers(Question question)
        {
            if (question.Answer == null)
            {
                return new string[] { };
            }

            return question.Answer.Split(new[] { "##||##" }, StringSplitOptions.None);
        }
    }
}
