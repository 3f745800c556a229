using System;

namespace Spotter.Contracts
{
    /// <summary>
    /// A labelled group of a category's questions, mapped by name onto the mobile QuestionGroup.
    /// </summary>
    public class QuestionGroupContract
    {
        public int Id { get; set; }

        public Guid ClientId { get; set; }

        public string Name { get; set; }

        public bool ShowLabel { get; set; }
    }
}
