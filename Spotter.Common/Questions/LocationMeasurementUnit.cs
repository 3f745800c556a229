/*
 * Distance units; Imperial aliases Feet, so both equal 1.
 */
namespace Spotter.Common.Questions
{
    public enum LocationMeasurementUnit
    {
        Meters,
        Feet,
        Imperial = Feet
    }
}
