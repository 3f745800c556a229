/*
 * Turns each position from the shared geolocator into a metre-based LocationDto stamped with the
 * current UTC time and raises it through LocationChanged. StartListening sets up the locator once,
 * starts continuous updates and then raises an immediate fix; StopListening unsubscribes and drops
 * the locator, so the next start or IsLocationEnabled subscribes again.
 */
using System;
using System.Threading.Tasks;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Spotter.Common.Questions;
using Spotter.Mobile.Core.PlatformServices;

namespace Spotter.Mobile.Droid.PlatformServices
{
	public class LocationProvider : ILocationProvider
	{
		private IGeolocator locator;

		private LocationDto lastLocation;

		public event EventHandler<LocationDto> LocationChanged;

		public async Task StartListening()
		{
			this.InitLocator();

			// Listening raises PositionChanged as the device moves; a call while it listens
			// leaves it listening.
			if (!this.locator.IsListening)
			{
				// Requests updates with a 5-second minimum interval and a 10-metre minimum
				// distance.
				await this.locator.StartListeningAsync(TimeSpan.FromSeconds(5), 10);
			}

			// The immediate fix prefers the cached position and waits up to 20 seconds for a live
			// one only when there is none; if both are null no event is raised.
			var position = await this.locator.GetLastKnownLocationAsync();

			if (position != null) this.PositionChanged(position);
			else
			{
				position = await this.locator.GetPositionAsync(TimeSpan.FromSeconds(20));

				if (position != null) this.PositionChanged(position);
			}
		}

		public void StopListening()
		{
			if (this.locator != null)
			{
				this.locator.PositionChanged -= PositionChanged;
				this.locator.StopListeningAsync();
				this.locator = null;
			}
		}

		public bool IsLocationEnabled()
		{
			if (!CrossGeolocator.IsSupported) return false;

			InitLocator();

			return this.locator.IsGeolocationEnabled;
		}

		private void InitLocator()
		{
			if (this.locator == null)
			{
				this.locator = CrossGeolocator.Current;
				// Desired accuracy in metres, set only when the locator is first taken up.
				this.locator.DesiredAccuracy = 100;
				this.locator.PositionChanged += PositionChanged;
			}
		}

		private void PositionChanged(Position position)
		{
			this.lastLocation = new LocationDto
			{
				Latitude = position.Latitude,
				Longitude = position.Longitude,
				Altitude = position.Altitude,
				Accuracy = position.Accuracy,
				AltitudeAccuracy = position.AltitudeAccuracy,
				MeasurementUnit = LocationMeasurementUnit.Meters,
				SnapshotDateUtc = DateTime.UtcNow
			};

			this.OnLocationChanged(this.lastLocation);
		}

		private void PositionChanged(object sender, PositionEventArgs e)
		{
			this.lastLocation = new LocationDto
			{
				Latitude = e.Position.Latitude,
				Longitude = e.Position.Longitude,
				Altitude = e.Position.Altitude,
				Accuracy = e.Position.Accuracy,
				AltitudeAccuracy = e.Position.AltitudeAccuracy,
				MeasurementUnit = LocationMeasurementUnit.Meters,
				SnapshotDateUtc = DateTime.UtcNow
			};

			this.OnLocationChanged(this.lastLocation);
		}

		protected virtual void OnLocationChanged(LocationDto e)
		{
			// Copying the delegate first keeps a subscriber removed between check and call from
			// causing a null call.
			var handler = LocationChanged;
			if (handler != null) handler(this, e);
		}
	}
}
