/*
 * Bundles a device Guid key with a list of inspections into one object.
 */
using System;
using System.Collections.Generic;

namespace Spotter.Contracts
{
    public class TemplateFilterQueryContract
    {
        public Guid DeviceKey { get; set; }
        public List<InspectionContract> Inspections { get; set; }
    }
}
