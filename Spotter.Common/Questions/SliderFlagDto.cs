/*
 * One slider range, from MinValue to MaxValue, with the flag for answers in that range.
 */
using Torvevik.Core.Common;
using Torvevik.Core.Common.Dto;

namespace Spotter.Common.Questions
{
    public class SliderFlagDto  
    {
        public int Id { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public Flag Flag { get; set; }
    }
}
