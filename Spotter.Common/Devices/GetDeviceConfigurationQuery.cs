/*
 * Query answered with one DeviceConfigurationDto; DeviceKey is nullable and PlatformName is a
 * plain string.
 */
using Torvevik.Core.Common.Queries;
using System;

namespace Spotter.Common.Devices
{
    public class GetDeviceConfigurationQuery : IQuery<DeviceConfigurationDto>
    {
        public Guid? DeviceKey { get; set; }
        public string PlatformName { get; set; }
    }
}
