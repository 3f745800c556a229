using System;

namespace Spotter.Common.Routing
{
    /// <summary>
    /// One hand-over of an inspection from one user to another, with the note left for the next
    /// user.
    /// </summary>
    public class InspectionRouteDto
    {
        public string FromUser { get; set; }

        public string ToUser { get; set; }

        public DateTime Date { get; set; }

        public string Note { get; set; }
    }
}
