using System;

namespace Spotter.Mobile.Core.Features.Questions
{
    /// <summary>
    /// Message carrying a question and a callback that takes a string and two nullable bools,
    /// through which the picked answer is returned.
    /// </summary>
    public class ShowDatePickerPopupMessage
    {
        public ShowDatePickerPopupMessage(Question question, Action<string, bool?, bool?> setAnswerAction)
        {
            Question = question;
            SetAnswerAction = setAnswerAction;
        }

        public Question Question { get; set; }

        public Action<string, bool?, bool?> SetAnswerAction { get; set; }
    }
}
