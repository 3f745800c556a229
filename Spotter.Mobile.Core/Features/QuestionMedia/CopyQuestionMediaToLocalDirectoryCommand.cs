/*
 * Command naming a media file path and whether that path is relative; its result is a string.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class CopyQuestionMediaToLocalDirectoryCommand : ICommand<string>
    {
        public string FilePath { get; set; }

        public bool IsRelative { get; set; }
    }
}
