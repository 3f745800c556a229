namespace Spotter.Mobile.Droid.Features.Questionnaire.Questions.Handlers
{
    using Android.Widget;
    using Core.Features.Questions;

    /// <summary>
    /// Represents a handler for the <see cref="Common.Questions.QuestionType.DateTime"/> question
    /// type: the date answered; a tap asks for the date picker, which answers through SetAnswer.
    /// </summary>
    public class DateTimeQuestionHandler : QuestionTypeHandler
    {
        public DateTimeQuestionHandler(Question model) : base(model, Resource.Layout.li_questionnaire_questions_date)
        {
        }

        protected override void InitializeView()
        {
            var lblDate = View.FindViewById<TextView>(Resource.Id.lblDate);
            lblDate.Text = this.Model.Answer;
            lblDate.Click += (s, e) => this.Messenger.Publish(new ShowDatePickerPopupMessage(this.Model, this.SetAnswer));
        }
    }
}
