/*
 * The whole tree of one inspection: categories, info questions, additional questions and routes,
 * on top of the InspectionDto fields. The constructor gives every list an empty value.
 * AdditionalQuestions also turns any later null assignment into a new empty list, so readers of
 * that one list need no null check.
 */
using System.Collections.Generic;

using Spotter.Common.Questions;
using Spotter.Common.Routing;
using Spotter.Common.Inspections;

namespace Spotter.Common.InspectionTree
{
    public class InspectionTreeDto : InspectionDto
    {
        /// <summary>
        /// A backing field, so the setter can replace null.
        /// </summary>
        private List<QuestionTreeDto> additionalQuestions;

        public InspectionTreeDto()
        {
            this.Categories = new List<CategoryTreeDto>();
            this.Info = new List<QuestionTreeDto>();
            // This goes through the setter below, not straight into the field.
            this.AdditionalQuestions = new List<QuestionTreeDto>();
            this.Routes = new List<InspectionRouteDto>();
        }

        /// <summary>
        /// Unlike AdditionalQuestions, these lists can still become null if a caller assigns null
        /// after construction.
        /// </summary>
        public List<CategoryTreeDto> Categories { get; set; }

        public List<QuestionTreeDto> Info { get; set; }
        public List<InspectionRouteDto> Routes { get; set; }                

        public List<QuestionTreeDto> AdditionalQuestions
        {
            get { return this.additionalQuestions; }
            // For example, assigning null here stores a new empty list, so a later Count reads 0.
            set { this.additionalQuestions = value ?? new List<QuestionTreeDto>(); }
        }

        public string User { get; set; }

    }
}
