/*
 * Maps a slider range from MinValue to MaxValue onto a flag level; the bounds are doubles, and
 * this class does not enforce their order.
 */
namespace Spotter.Contracts
{
    public class SliderFlagContract
    {
        public int Id { get; set; }

        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        public FlagContract Flag { get; set; }
    }
}
