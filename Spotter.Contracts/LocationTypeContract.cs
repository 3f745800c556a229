/*
 * Offers one location source, GPS, which is also the default value.
 */
namespace Spotter.Contracts
{
    public enum LocationTypeContract
    {
        GPS
    }
}
