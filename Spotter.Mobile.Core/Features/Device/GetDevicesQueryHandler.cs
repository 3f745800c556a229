/*
 * Fetches, from the server, the device records matching the request's device key, blocking until
 * the response arrives.
 */
using System.Collections.Generic;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Network;
using Spotter.Common.Devices;

namespace Spotter.Mobile.Core.Features.Device
{
    public class GetDevicesQueryHandler : IQueryHandler<GetDevicesQuery, List<DeviceDto>>
    {
        private readonly IApiService apiService;

        public GetDevicesQueryHandler(IApiService apiService)
        {
            this.apiService = apiService;
        }

        public List<DeviceDto> Execute(GetDevicesQuery request)
        {
            // Stays null if the callback is never invoked, so callers must handle a null list as
            // well as an empty one.
            List<DeviceDto> deviceDtos = null;

            this.apiService.Get<List<DeviceDto>>(string.Format("device?DeviceKey={0}", request.DeviceKey), result =>
            {
                deviceDtos = result;
            }).Wait();

            return deviceDtos;
        }
    }
}
