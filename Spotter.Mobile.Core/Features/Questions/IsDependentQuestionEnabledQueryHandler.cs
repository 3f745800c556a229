/*
 * Decides whether a dependent question is enabled by testing its parent's answer against the
 * dependent's condition fields for the parent's type. An unanswered or not-applicable parent gives
 * false. So does a parent type with no case below. Multiple-choice parents are forced on when the
 * inspection is submitted or the dependent has no option set.
 */
using Spotter.Common.Questions;
using Torvevik.Core.Common.Queries;
using System;
using System.Collections.Generic;
using System.Linq;
using Spotter.Mobile.Core.Extensions;

namespace Spotter.Mobile.Core.Features.Questions
{
    /// <summary>
    /// Query handler
    /// </summary>
    public class IsDependentQuestionEnabledQueryHandler : IQueryHandler<IsDependentQuestionEnabledQuery, bool>
    {
        /// <summary>
        /// Execute the query
        /// </summary>
        public bool Execute(IsDependentQuestionEnabledQuery request)
        {
            var dependentQuestion = request.Question;
            var parentQuestion = request.Parent;

            if (parentQuestion.Answer == null || parentQuestion.IsNotApplicable)
            {
                return false;
            }

            switch (parentQuestion.Type)
            {
                case QuestionType.Text:
                    // Exact, case-sensitive equality; a null TextDependentValue never matches the
                    // non-null answer that reaches this point.
                    return dependentQuestion.TextDependentValue == parentQuestion.Answer;
                case QuestionType.DateTime:

                    // DateTime.Parse uses the current culture and throws if the answer is not a
                    // recognisable date.
                    var parentDate = DateTime.Parse(parentQuestion.Answer);

                    // Date compares calendar dates only, Time compares times of day only, and any
                    // other type compares full values. For example, with bounds of 1 March and 31
                    // March and a parent answer of 15 March 14:00, the Date case gives true. A
                    // missing bound becomes DateTime.MinValue, so a missing maximum excludes
                    // almost every answer.
                    switch (dependentQuestion.DateType.GetValueOrDefault())
                    {
                        case DateTimeType.Date:
                            var ddate = parentDate.Date;
                            return dependentQuestion.DateDependentMinDate.GetValueOrDefault().Date <= ddate && dependentQuestion.DateDependentMaxDate.GetValueOrDefault().Date >= ddate;
                        case DateTimeType.Time:
                            var dtime = parentDate.TimeOfDay;
                            return dependentQuestion.DateDependentMinDate.GetValueOrDefault().TimeOfDay <= dtime && dependentQuestion.DateDependentMaxDate.GetValueOrDefault().TimeOfDay >= dtime;
                        default:
                            return dependentQuestion.DateDependentMinDate.GetValueOrDefault() <= parentDate && dependentQuestion.DateDependentMaxDate.GetValueOrDefault() >= parentDate;
                    }
                case QuestionType.MultipleChoice:

                    // A submitted inspection or a missing dependent option enables the question
                    // regardless of the parent's answer.
                    if (request.Inspection.IsSubmitted || dependentQuestion.MultipleChoiceDependentOption == null)
                    {
                        // Force enable
                        return true;
                    }

                    // When multiple answers are allowed, the option text must equal one of the
                    // parent's split answers; otherwise it must equal the whole answer exactly.
                    return parentQuestion.MultipleChoiceAllowMultipleAnswers.GetValueOrDefault() ? parentQuestion.GetMultiAnswers().Contains(dependentQuestion.MultipleChoiceDependentOption.Text) : dependentQuestion.MultipleChoiceDependentOption.Text == parentQuestion.Answer;

                case QuestionType.Slider:

                    // Parsed as a double, as the slider flags parse it, so "2.5" is compared as is.
                    var dValue = double.Parse(parentQuestion.Answer);
                    // Both bounds are inclusive; for example, min 2, max 5 and answer "2.5" give
                    // true. A null bound makes its comparison false, so the question stays
                    // disabled.
                    return dependentQuestion.SliderDependentMinValue <= dValue && dependentQuestion.SliderDependentMaxValue >= dValue;

                case QuestionType.YesNo:
                case QuestionType.Checkbox:
                    // A null YesNoDependentIsYes never enables the question. A true value needs
                    // the answer to equal the yes label, and a false value needs it to equal the
                    // no label.
                    return (dependentQuestion.YesNoDependentIsYes.HasValue && dependentQuestion.YesNoDependentIsYes.Value && parentQuestion.Answer == parentQuestion.YesNoYesLabel) ||
                        (dependentQuestion.YesNoDependentIsYes.HasValue && !dependentQuestion.YesNoDependentIsYes.Value && parentQuestion.Answer == parentQuestion.YesNoNoLabel);
            }

            // Reached only for parent types without a case above, such as media or location.
            return false;
        }
    }
}
