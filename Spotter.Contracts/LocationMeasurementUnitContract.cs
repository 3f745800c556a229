/*
 * Picks meters or feet as a location question's measurement unit.
 */
namespace Spotter.Contracts
{
    public enum LocationMeasurementUnitContract
    {
        Meters,
        Feet
    }
}
