/*
 * Bundles a device Guid key with a list of users into one object.
 */
using System;
using System.Collections.Generic;

namespace Spotter.Contracts
{
    public class UserFilterQueryContract
    {
        public Guid DeviceKey { get; set; }
        public List<UserContract> Users { get; set; }
    }
}
