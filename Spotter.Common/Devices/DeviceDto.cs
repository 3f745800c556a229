/*
 * A device with its key, name, four access flags and the users and inspections tied to it; the
 * constructor starts both lists empty, so they are not null on a new instance.
 */
using System;
using System.Collections.Generic;
using Spotter.Common.Inspections;
using Spotter.Common.Users;

namespace Spotter.Common.Devices
{
    public class DeviceDto
    {
        public DeviceDto()
        {
            this.Inspections = new List<InspectionDto>();
            this.Users = new List<UserDto>();
        }

        public int Id { get; set; }
        public Guid DeviceKey { get; set; }
        public string FriendlyName { get; set; }
        /// <summary>
        /// The Limit and Include flags are independent bools; this type enforces no combination
        /// among them.
        /// </summary>
        public bool LimitToSpecificUsers { get; set; }
        public bool IncludeGlobalUsers { get; set; }
        public bool LimitToSpecificInspections { get; set; }
        public bool IncludeGlobalInspections { get; set; }
        public List<InspectionDto> Inspections { get; set; }
        public List<UserDto> Users { get; set; }
    }
}
