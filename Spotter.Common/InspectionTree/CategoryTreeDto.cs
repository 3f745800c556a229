/*
 * A category node in an inspection tree, holding its questions and question groups alongside the
 * fields inherited from CategoryDto.
 */
using Spotter.Common.Categories;
using System.Collections.Generic;
using Spotter.Common.Questions;
using Spotter.Common.QuestionGroups;

namespace Spotter.Common.InspectionTree
{
    public class CategoryTreeDto : CategoryDto
    {
        /// <summary>
        /// Neither list is initialised here, so both stay null until assigned.
        /// </summary>
        public List<QuestionTreeDto> Questions { get; set; }

        public List<QuestionGroupDto> QuestionGroups { get; set; }
    }
}
