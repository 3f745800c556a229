using System.Collections.Generic;
using Spotter.Mobile.Core.Features.Categories;

namespace Spotter.Mobile.Core.Features.Inspections
{
    /// <summary>
    /// Progress of an inspection: counted and answered questions and the categories already complete.
    /// </summary>
    public class InspectionStatus
    {
        public int TotalQuestions { get; set; }

        public int TotalAnswered { get; set; }

        public List<Category> CompleteCategories { get; set; }

        public bool InspectionComplete { get; set; }
    }
}
