using System;

namespace Spotter.Mobile.Core.Features.Inspections
{
    /// <summary>
    /// One dashboard row: the inspection and the date it is listed and ordered by.
    /// </summary>
    public class InspectionViewModel
    {
        public Inspection Item { get; set; }

        public DateTime ModifiedDate { get; set; }
    }
}
