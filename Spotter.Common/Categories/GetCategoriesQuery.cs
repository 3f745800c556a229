/*
 * Query answered with a list of CategoryDto; Id and InspectionId are nullable, so either can be
 * left unset.
 */
using Torvevik.Core.Common.Queries;
using System.Collections.Generic;

namespace Spotter.Common.Categories
{
    public class GetCategoriesQuery : IQuery<List<CategoryDto>>
    {
        public int? Id { get; set; }
        public int? InspectionId { get; set; }
    }
}
