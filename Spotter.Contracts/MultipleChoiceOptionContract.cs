/*
 * Describes one selectable option of a multiple-choice question, with its display order, a default
 * marker and a flag level.
 */
namespace Spotter.Contracts
{
    public class MultipleChoiceOptionContract
    {
        public int Id { get; set; }

        public int SortOrder { get; set; }

        public string Text { get; set; }

        public bool IsDefault { get; set; }

        public FlagContract Flag { get; set; }
    }
}
