/*
 * Command naming a device by Id and an optional DeviceKey; marked IgnoreValidation and returns no
 * result.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;
using System;

namespace Spotter.Common.Devices 
{
    [IgnoreValidation]
    public class DeleteDeviceCommand : ICommand
    {
        public int Id { get; set; }
        public Guid? DeviceKey { get; set; }
    }
}
