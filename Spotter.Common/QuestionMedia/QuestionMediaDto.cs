/*
 * One media item attached to a question, with a client guid, access token, type, file path, title
 * and timestamps.
 */
using System;
using Spotter.Common.Questions;

namespace Spotter.Common.QuestionMedia
{
    public class QuestionMediaDto
    {
        public int Id { get; set; }
        public int QuestionId { get; set; }
        public Guid ClientId { get; set; }
        /// <summary>
        /// A string, while GetQuestionMediaFileQuery takes the token as a Guid.
        /// </summary>
        public string AccessToken { get; set; }
        public MediaType MediaType { get; set; }
        public string FilePath { get; set; }        
        public string Title { get; set; }

        public DateTime Created { get; set; }        
        public DateTime Modified { get; set; }        
    }
}
