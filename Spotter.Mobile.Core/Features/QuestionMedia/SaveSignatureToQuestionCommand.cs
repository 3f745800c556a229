/*
 * Command carrying a signature image stream and the Question it should be attached to.
 */
using System.IO;
using Torvevik.Core.Common.Commands;
using Spotter.Mobile.Core.Features.Questions;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class SaveSignatureToQuestionCommand : ICommand
    {
        public Stream Stream { get; set; }

        public Question Question { get; set; }
    }
}
