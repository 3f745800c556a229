/*
 * A command that uploads a media file for a question through IFileUploadCommand and returns the
 * saved media record.
 */
using Spotter.Common.Questions;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;
using Spotter.Common.Uploads;

namespace Spotter.Common.QuestionMedia
{
    [IgnoreValidation]
    public class SaveQuestionMediaCommand : 
        ICommand<QuestionMediaDto>, 
        ICommandInstance,
        IFileUploadCommand
    {
        public int? Id { get; set; }
        public int QuestionId { get; set; }        
        public MediaType MediaType { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
    }
}
