/*
 * Command naming the Question whose signature media should be removed.
 */
using Torvevik.Core.Common.Commands;
using Spotter.Mobile.Core.Features.Questions;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class RemoveSignatureCommand : ICommand
    {
        public Question Question { get; set; }
    }
}
