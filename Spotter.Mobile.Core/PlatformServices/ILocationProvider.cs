/*
 * Raises LocationChanged with a LocationDto. Listening starts asynchronously and stops
 * synchronously, and IsLocationEnabled reports whether location is on.
 */
namespace Spotter.Mobile.Core.PlatformServices
{
    using System;
    using System.Threading.Tasks;
    using Spotter.Common.Questions;

    public interface ILocationProvider
    {
        event EventHandler<LocationDto> LocationChanged;

        Task StartListening();
        void StopListening();

        bool IsLocationEnabled();
    }
}
