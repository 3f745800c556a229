/*
 * A command that sends a list of inspection trees to an endpoint, using the device key, URL and
 * body from EndpointCommandBase, and returns such a list.
 */
using Spotter.Common.Endpoints;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;
using System.Collections.Generic;

namespace Spotter.Common.InspectionTree
{
    public class InspectionFilterCallbackCommand 
        : EndpointCommandBase, ICommand<List<InspectionTreeDto>>
    {
        public List<InspectionTreeDto> Inspections { get; set; }
    }
}
