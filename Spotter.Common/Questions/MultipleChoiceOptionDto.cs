/*
 * One option of a multiple-choice question, with its text, Flag, default marker and SortOrder; it
 * implements ISortable.
 */
using Spotter.Common.Sortable;

namespace Spotter.Common.Questions
{
    public class MultipleChoiceOptionDto : ISortable
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public Flag Flag { get; set; }
        public int SortOrder { get; set; }
        public bool IsDefault { get; set; }
    }
}
