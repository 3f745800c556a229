using System;

namespace Spotter.Mobile.Core.Features.Questions
{
    /// <summary>
    /// Message carrying a question and a callback that takes a string and two nullable bools,
    /// through which the entered text is returned.
    /// </summary>
    public class ShowTextAreaPopupMessage
    {
        public ShowTextAreaPopupMessage(Question question, Action<string, bool?, bool?> setAnswerAction)
        {
            Question = question;
            SetAnswerAction = setAnswerAction;
        }

        public Question Question { get; set; }

        public Action<string, bool?, bool?> SetAnswerAction { get; set; }
    }
}
