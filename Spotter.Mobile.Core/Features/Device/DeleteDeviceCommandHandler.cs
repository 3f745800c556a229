/*
 * Unregisters this device on the server and then wipes the device's tenant and branding settings
 * from key/value storage. The server DELETE is sent with Id=0 and the device key, and the call
 * blocks until it finishes. Only after that are the stored keys removed.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Common.Devices;
using Spotter.Mobile.Core.Extensions;

namespace Spotter.Mobile.Core.Features.Device
{
    public class DeleteDeviceCommandHandler : ICommandHandler<DeleteDeviceCommand>
    {
        private readonly IApiService apiService;
        private readonly IKeyValueStorageService storageService;

        public DeleteDeviceCommandHandler(IApiService apiService, IKeyValueStorageService storageService)
        {
            this.storageService = storageService;
            this.apiService = apiService;
        }

        public CommandResultBase Execute(DeleteDeviceCommand request)
        {
            DeviceDto deviceDto = null;

            // The response is ignored. Because of Wait, if the returned task faults, an exception
            // is thrown here and none of the stored keys below are deleted.
            this.apiService.Delete<string>(string.Format("device?Id=0&DeviceKey={0}", request.DeviceKey), result =>
            {
            }).Wait();

            // "DeviceKey" is not in this list, so the key written by
            // GenerateDeviceKeyCommandHandler survives unregistration.
            storageService.Delete("TenantId");
            storageService.Delete("FriendlyName");
            storageService.Delete("PrimaryColorHex");
            storageService.Delete("SecondaryColorHex");
            storageService.Delete("LogoPath");
            storageService.Delete("SmallLogoPath");
            storageService.Delete("LoginDropdownEnabled");
            storageService.Delete("IsLinked");

            return deviceDto.AsResult();
        }
    }
}
