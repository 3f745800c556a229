/*
 * Command to create or update a device, answered with a DeviceDto and marked IgnoreValidation.
 */
using System;
using System.Collections.Generic;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Devices
{
    [IgnoreValidation]
    public class SaveDeviceCommand : ICommand<DeviceDto>
    {
        public int? Id { get; set; }
        public string FriendlyName { get; set; }
        public bool LimitToSpecificUsers { get; set; }
        public bool IncludeGlobalUsers { get; set; }
        public bool LimitToSpecificInspections { get; set; }
        public bool IncludeGlobalInspections { get; set; }
        /// <summary>
        /// DeviceKey is a plain Guid, not nullable as in DeleteDeviceCommand, so it always holds a
        /// value.
        /// </summary>
        public Guid DeviceKey { get; set; }
        /// <summary>
        /// UserIds and InspectionIds carry ids only, where DeviceDto returns full lists; neither
        /// has an initializer, so each is null unless sent.
        /// </summary>
        public List<int> UserIds { get; set; }
        public List<int> InspectionIds { get; set; }
    }
}
