/*
 * Describes one media item attached to a question: its kind, title, content type, file path and
 * review link, plus created and modified times, a Guid ClientId and an access token kept as text.
 */
using System;

namespace Spotter.Contracts
{
    public class QuestionMediaContract
    {
        public int Id { get; set; }

        public MediaTypeContract MediaType { get; set; }

        public string Title { get; set; }

        public string ContentType { get; set; }

        public string ReviewUrl { get; set; }

        public string FilePath { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        public Guid ClientId { get; set; }

        public string AccessToken { get; set; }

        /// <summary>
        /// QuestionId links the item to its question as a plain int, which reads as 0 when unset.
        /// </summary>
        public int QuestionId { get; set; }
    }
}
