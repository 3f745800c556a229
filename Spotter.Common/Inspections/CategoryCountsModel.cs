/*
 * The completion counts of one category. The constructor sets zero and false, the same values the
 * types already default to.
 */
namespace Spotter.Common.Inspections
{
    public class CategoryCountsModel
    {
        public CategoryCountsModel()
        {
            Completed = 0;
            Total = 0;
            PercentComplete = 0;
            IsCategoryComplete = false;
        }

        public int CategoryId { get; set; }

        public int Completed { get; set; }
        public int Total { get; set; }
        /// <summary>
        /// A double here, while InspectionDto uses a nullable decimal for its own PercentComplete.
        /// </summary>
        public double PercentComplete { get; set; }
        public bool IsCategoryComplete { get; set; }
    }
}
