/*
 * A captured position: latitude, longitude and altitude, with accuracy values, a URL, a
 * measurement unit and the snapshot time in UTC.
 */
using Torvevik.Core.Common.Dto;
using Spotter.Contracts;
using System;

namespace Spotter.Common.Questions
{
    public class LocationDto
    {
        public int Id { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public double Accuracy { get; set; }
        public double AltitudeAccuracy { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// A non-nullable enum here, while QuestionDto holds a nullable LocationMeasurementUnit
        /// setting.
        /// </summary>
        public LocationMeasurementUnit MeasurementUnit { get; set; }
        public DateTime SnapshotDateUtc { get; set; }
    }
}
