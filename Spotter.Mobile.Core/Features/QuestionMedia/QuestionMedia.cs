/*
 * Media attached to a question, as kept on the device. SaveSignatureToQuestionCommandHandler fills
 * ClientId with a new Guid, sets FilePath to the name returned by file storage, and sets MediaType
 * to Image.
 */
using System;
using Torvevik.Core.Common.Data;
using Spotter.Common.Questions;
using SQLite.Net.Attributes;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class QuestionMedia
    {
        public int Id { get; set; }

        public Guid ClientId { get; set; }

        public bool IsSynced { get; set; }

        public int QuestionId { get; set; }

        public MediaType MediaType { get; set; }

        public string FilePath { get; set; }

        public string Title { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        public string AccessToken { get; set; }       
    }
}
