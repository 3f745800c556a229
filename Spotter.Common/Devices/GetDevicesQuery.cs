/*
 * Query answered with a list of DeviceDto; Id, DeviceKey and TemplateId are all nullable, so any
 * can be left unset.
 */
using Torvevik.Core.Common.Queries;
using System;
using System.Collections.Generic;

namespace Spotter.Common.Devices
{
    public class GetDevicesQuery : IQuery<List<DeviceDto>>
    {
        public int? Id { get; set; }
        public Guid? DeviceKey { get; set; }
        public int? TemplateId { get; set; }
    }
}
