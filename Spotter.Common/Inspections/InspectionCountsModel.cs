/*
 * The completion counts of one inspection, with a breakdown per category in Categories.
 */
using System.Collections.Generic;

namespace Spotter.Common.Inspections
{
    public class InspectionCountsModel
    {
        public InspectionCountsModel()
        {
            Completed = 0;
            Total = 0;
            PercentComplete = 0;

            // Starting empty lets callers add category entries without a null check.
            this.Categories = new List<CategoryCountsModel>();
        }

        public int InspectionId { get; set; }

        public int Completed { get; set; }
        public int Total { get; set; }
        public double PercentComplete { get; set; }

        public List<CategoryCountsModel> Categories { get; set; }
    }
}
