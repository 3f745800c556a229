/*
 * A base class for commands aimed at an endpoint, giving them a device key, a target URL and an
 * untyped body.
 */
using System;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Endpoints
{
    public abstract class EndpointCommandBase
    {
        public Guid? DeviceKey { get; set; }

        public string EndpointUrl { get; set; }

        public object Body { get; set; }
    }
}
