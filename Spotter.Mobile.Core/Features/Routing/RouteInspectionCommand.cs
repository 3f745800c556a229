using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Exceptions;
using Torvevik.Core.Common.Validation;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Users;

namespace Spotter.Mobile.Core.Features.Routing
{
    /// <summary>
    /// Submits Inspection and then routes it to ToUserId with an optional Note. Skips validation in
    /// the mediator pipeline, so handlers must check the inspection and user themselves.
    /// </summary>
    [IgnoreValidation]
    public class RouteInspectionCommand : ICommand
    {
        public Inspection Inspection { get; set; }

        /// <summary>
        /// Id of the user the inspection is routed to.
        /// </summary>
        public int ToUserId { get; set; }

        public string Note { get; set; }
    }
}
