/*
 * Flag levels numbered from None at 0 up to High at 3, so larger values mean higher levels.
 */
namespace Spotter.Common.Questions
{
    public enum Flag
    {
        None = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }
}
