/*
 * Kinds of location; GPS, value 0, is the only member.
 */
namespace Spotter.Common.Questions
{
    public enum LocationType
    {
        GPS,
    }
}
