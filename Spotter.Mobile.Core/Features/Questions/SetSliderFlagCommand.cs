/*
 * Command naming the question whose Flag is recomputed for multiple-choice, slider, yes/no and
 * checkbox types.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class SetSliderFlagCommand : ICommand
    {
        public SetSliderFlagCommand(Question question)
        {
            Question = question;
        }

        public Question Question { get; set; }
    }
}
