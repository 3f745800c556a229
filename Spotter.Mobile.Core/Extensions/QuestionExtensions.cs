/*
 * Reads a question's answer state: splits multiple-choice answers on the ##||## separator, decides
 * completeness, detects free-text Other answers, and picks text placeholders from the current
 * inspection's submitted state.
 */
using System.Collections.Generic;
using System.Linq;
using Spotter.Common.Questions;
using Spotter.Mobile.Core.Features.Questions;

namespace Spotter.Mobile.Core.Extensions
{
    public static class QuestionExtensions
    {
        /// <summary>
        /// A multiple-choice answer with any empty part, such as "A##||##" or an empty string, is
        /// incomplete, while a null answer yields no parts and falls through. Otherwise the
        /// question must not need acceptance and must have an answer, be marked not applicable, or
        /// carry media.
        /// </summary>
        public static bool IsComplete(this Question question)
        {
            if (question.Type == QuestionType.MultipleChoice)
            {
                if (GetMultiAnswers(question).Any(string.IsNullOrEmpty))
                {
                    return false;
                }
            }
            return !question.NeedsAcceptance && (!(string.IsNullOrEmpty(question.Answer) && !question.IsNotApplicable) || question.Media.Any());
        }

        public static string GetMultiLineText(this Question question)
        {
            return string.IsNullOrEmpty(question.Answer) ? GetTextPlaceholder(question) : question.Answer;
        }

        /// <summary>
        /// Reads App.CurrentInspection, so one must be set before calling; a null TextIsNumeric
        /// counts as not numeric.
        /// </summary>
        public static string GetTextPlaceholder(this Question question)
        {
            return App.CurrentInspection.IsSubmitted
                ? "No text entered"
                : (question.TextIsNumeric ?? false ? "Enter number..." : "Enter text...");
        }

        public static string[] GetMultiAnswers(this Question question)
        {
            return question.Answer == null ? new string[] {} : question.Answer.Split(new[] {"##||##"}, System.StringSplitOptions.None);
        }

        public static bool IsAdditional(this Question question)
        {
            return question.Role == QuestionRole.Preset || question.Role == QuestionRole.CustomAdditional;
        }

        /// <summary>
        /// True when the answer holds text matching no option, checking each part of a multi-answer
        /// or the whole single answer; a null answer or a question that disallows Other gives
        /// false.
        /// </summary>
        public static bool HasOther(this Question question, List<MultipleChoiceOptionViewModel> options)
        {
            if (question.Answer == null || !(question.MultipleChoiceAllowOther ?? false))
            {
                return false;
            }
            return question.MultipleChoiceAllowMultipleAnswers ?? false
                ? GetMultiAnswers(question).Any(x => options.Select(y => y.Item.Text).All(y => y != x))
                : options.All(x => x.Item.Text != question.Answer);
        }
    }
}
