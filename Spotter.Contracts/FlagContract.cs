/*
 * Ranks a flag from None up to High; declared order gives the values 0 to 3.
 */
namespace Spotter.Contracts
{
    public enum FlagContract
    {
        None,
        Low,
        Medium,
        High
    }
}
