using System.Collections.Generic;
using Torvevik.Core.Common.Queries;

namespace Spotter.Mobile.Core.Features.Inspections
{
    /// <summary>
    /// Asks for the signed-in user's inspections stored on the device.
    /// </summary>
    public class GetInspectionsQuery : IQuery<List<Inspection>>
    {
    }
}
