using System;

namespace Spotter.Contracts
{
    /// <summary>
    /// One hand-over of an inspection from one user to another, mapped by name onto InspectionRouteDto.
    /// </summary>
    public class InspectionRouteContract
    {
        public string FromUser { get; set; }

        public string ToUser { get; set; }

        public DateTime Date { get; set; }

        public string Note { get; set; }
    }
}
