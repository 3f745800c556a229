namespace Spotter.Mobile.Droid.Features.Questionnaire.Questions.Handlers
{
    using Android.Widget;
    using Core.Features.Questions;

    /// <summary>
    /// Represents a handler for the <see cref="Common.Questions.QuestionType.Acknowledge"/> question
    /// type: the acknowledgement text and an Acknowledge button, which answers "Acknowledged" once.
    /// </summary>
    public class AcknowledgeQuestionHandler : QuestionTypeHandler
    {
        public AcknowledgeQuestionHandler(Question model) : base(model, Resource.Layout.li_questionnaire_questions_acknowledge)
        {
        }

        protected override void InitializeView()
        {
            View.FindViewById<TextView>(Resource.Id.lblText).Text = this.Model.AcknowledgementText;

            var btnAcknowledge = View.FindViewById<Button>(Resource.Id.btnAcknowledge);
            btnAcknowledge.Enabled = string.IsNullOrEmpty(this.Model.Answer);
            btnAcknowledge.Click += (s, e) =>
            {
                this.SetAnswer("Acknowledged");
                btnAcknowledge.Enabled = string.IsNullOrEmpty(this.Model.Answer);
            };
        }
    }
}
