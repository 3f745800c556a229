/*
 * One option of a multiple-choice question. Text is what answers are matched against, IsDefault
 * marks preselected options, and Flag feeds the question's flag.
 */
using Spotter.Common.Questions;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class MultipleChoiceOption
    {
        public int Id { get; set; }

        public int SortOrder { get; set; }

        public bool IsDefault { get; set; }

        public Flag Flag { get; set; }

        public string Text { get; set; }
    }
}
