/*
 * Converts lengths between meters and feet with one shared factor, so 10 meters becomes about
 * 32.81 feet.
 */
namespace Spotter.Mobile.Core.Extensions
{
    public static class LengthExtensions
    {
        public static double MetersToFeet(this double meters)
        {
            return meters / 0.30480061;
        }

        public static double FeetToMeters(this double feet)
        {
            return feet * 0.30480061;
        }
    }
}
