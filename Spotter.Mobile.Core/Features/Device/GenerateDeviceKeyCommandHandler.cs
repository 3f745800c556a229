/*
 * Creates a fresh random device key, stores it under "DeviceKey" in key/value storage and returns
 * it.
 */
using System;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Mobile.Core.Extensions;

namespace Spotter.Mobile.Core.Features.Device
{
    public class GenerateDeviceKeyCommandHandler : ICommandHandler<GenerateDeviceKeyCommand, Guid>
    {
        private readonly IKeyValueStorageService storageService;

        public GenerateDeviceKeyCommandHandler(IKeyValueStorageService storageService)
        {
            this.storageService = storageService;
        }

        public CommandResultBase<Guid> Execute(GenerateDeviceKeyCommand request)
        {
            // A new Guid is generated on every call, so calling this again overwrites the stored
            // key with a different value.
            var deviceKey = Guid.NewGuid();
            storageService.Store("DeviceKey", deviceKey.ToString());

            return deviceKey.AsResult();
        }
    }
}
