using System;

namespace Spotter.Contracts
{
    /// <summary>
    /// A position snapshot, mapped by name onto the mobile LocationDto.
    /// </summary>
    public class LocationContract
    {
        public int Id { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public double Accuracy { get; set; }
        public double AltitudeAccuracy { get; set; }
        public string Url { get; set; }
        public LocationMeasurementUnitContract MeasurementUnit { get; set; }
        public DateTime SnapshotDateUtc { get; set; }
    }
}
