/*
 * Message object holding an action, given at construction, to run once not-applicable is
 * confirmed.
 */
using System;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class ConfirmNotApplicableQuestionMessage
    {
        public ConfirmNotApplicableQuestionMessage(Action confirmedAction)
        {
            ConfirmedAction = confirmedAction;
        }

        public Action ConfirmedAction { get; set; }
    }
}
