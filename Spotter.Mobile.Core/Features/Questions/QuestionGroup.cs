/*
 * Named group of questions with an Id, a client-side Guid and a flag for showing its label.
 */
using System;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class QuestionGroup
    {
        public int Id { get; set; }

        public Guid ClientId { get; set; }

        public string Name { get; set; }

        public bool ShowLabel { get; set; }
    }
}
