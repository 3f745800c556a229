/*
 * A question group in a category, with an optional client guid and a label flag.
 */
using System;

namespace Spotter.Common.QuestionGroups
{
    public class QuestionGroupDto
    {
        public int Id { get; set; }
        public Guid? ClientId { get; set;}
        public int CategoryId { get; set; }
        public String Name { get; set; }

        public bool ShowLabel { get; set; }
    }
}
