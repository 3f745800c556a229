/*
 * Registers or updates this device on the server by posting the whole SaveDeviceCommand to
 * "device". It blocks until the reply arrives and returns the DeviceDto the server sent back.
 */
using AutoMapper;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Mobile.Common.Network;
using Spotter.Common.Devices;
using Spotter.Mobile.Core.Extensions;

namespace Spotter.Mobile.Core.Features.Device
{
    public class SaveDeviceCommandHandler : ICommandHandler<SaveDeviceCommand, DeviceDto>
    {
        private readonly IApiService apiService;

        public SaveDeviceCommandHandler(IApiService apiService)
        {
            this.apiService = apiService;
        }

        public CommandResultBase<DeviceDto> Execute(SaveDeviceCommand request)
        {
            // Remains null when the callback does not run, and that null is what gets wrapped into
            // the result.
            DeviceDto deviceDto = null;

            this.apiService.Post<DeviceDto>("device", request, result =>
            {
                deviceDto = result;
            }).Wait();

            return deviceDto.AsResult();
        }
    }
}
