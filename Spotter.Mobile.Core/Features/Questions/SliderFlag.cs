/*
 * A slider value range with inclusive MinValue and MaxValue, and the flag applied when the answer
 * falls inside it.
 */
using Spotter.Common.Questions;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class SliderFlag
    {
        public int Id { get; set; }

        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        public Flag Flag { get; set; }
    }
}
