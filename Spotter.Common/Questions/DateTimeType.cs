/*
 * Whether a value holds a date, a time or both, numbered 0 to 2.
 */
namespace Spotter.Common.Questions
{
    public enum DateTimeType
    {
        Date = 0,
        Time = 1,
        DateTime = 2
    }
}
