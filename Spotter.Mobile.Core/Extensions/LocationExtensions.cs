/*
 * Converts a location's distance fields between feet and meters in place and formats its values as
 * text rounded to five decimals, using the length conversions for the unit switch.
 */
using System;
using Spotter.Common.Questions;

namespace Spotter.Mobile.Core.Extensions
{
    public static class LocationExtensions
    {
        /// <summary>
        /// Only Accuracy, AltitudeAccuracy and Altitude are converted, latitude and longitude stay
        /// as they are; when the data is already in the requested unit nothing changes, so repeated
        /// calls never convert twice.
        /// </summary>
        public static void SetUnitType(this LocationDto locationData, LocationMeasurementUnit measurementUnit)
        {
            if (locationData.MeasurementUnit == LocationMeasurementUnit.Feet && measurementUnit == LocationMeasurementUnit.Meters)
            {
                locationData.Accuracy = locationData.Accuracy.FeetToMeters();
                locationData.AltitudeAccuracy = locationData.AltitudeAccuracy.FeetToMeters();
                locationData.Altitude = locationData.Altitude.FeetToMeters();
                locationData.MeasurementUnit = LocationMeasurementUnit.Meters;
            }
            else if (locationData.MeasurementUnit == LocationMeasurementUnit.Meters && measurementUnit == LocationMeasurementUnit.Feet)
            {
                locationData.Accuracy = locationData.Accuracy.MetersToFeet();
                locationData.AltitudeAccuracy = locationData.AltitudeAccuracy.MetersToFeet();
                locationData.Altitude = locationData.Altitude.MetersToFeet();
                locationData.MeasurementUnit = LocationMeasurementUnit.Feet;
            }
        }

        /// <summary>
        /// Rounds whichever value coordinateFunc picks to five decimals, so 12.3456789 becomes
        /// 12.34568, and can append the lowercased unit name such as feet; the number uses the
        /// current culture's formatting.
        /// </summary>
        public static string PrettyPrint(this LocationDto data, Func<LocationDto, double>coordinateFunc, bool includeUnit = false)
        {
            return string.Format("{0}{1}", Math.Round(coordinateFunc(data), 5), includeUnit ? " " + data.MeasurementUnit.ToString().ToLower() : string.Empty);
        }

        public static string PrettyPrintCoordinates(this LocationDto data)
        {
            return string.Format("{0}, {1}", Math.Round(data.Latitude, 5), Math.Round(data.Longitude, 5));
        }
    }
}
