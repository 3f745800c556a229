namespace Spotter.Mobile.Droid.Features.Questionnaire.Questions.Handlers
{
    using Android.Widget;
    using Core.Features.Questions;
    using Extensions;

    /// <summary>
    /// Represents a handler for the <see cref="Common.Questions.QuestionType.YesNo"/> and
    /// <see cref="Common.Questions.QuestionType.Checkbox"/> question types: two buttons labelled by
    /// the question's yes and no labels, the chosen one selected. The answer is the chosen label;
    /// the default was given when the inspection was created.
    /// </summary>
    public class YesNoQuestionHandler : QuestionTypeHandler
    {
        private Button btnYes;
        private Button btnNo;

        public YesNoQuestionHandler(Question model) : base(model, Resource.Layout.li_questionnaire_questions_yes_no)
        {
        }

        protected override void InitializeView()
        {
            this.btnYes = View.FindViewById<Button>(Resource.Id.btnYes);
            this.btnNo = View.FindViewById<Button>(Resource.Id.btnNo);

            this.btnYes.Text = this.Model.YesNoYesLabel;
            this.btnNo.Text = this.Model.YesNoNoLabel;
            this.ShowChoice();

            this.btnYes.Click += (s, e) => this.Choose(this.Model.YesNoYesLabel);
            this.btnNo.Click += (s, e) => this.Choose(this.Model.YesNoNoLabel);
        }

        private void Choose(string label)
        {
            this.SetAnswer(label);
            this.ShowChoice();
        }

        private void ShowChoice()
        {
            this.btnYes.SetSelected(this.Model.Answer != null && this.Model.Answer == this.Model.YesNoYesLabel);
            this.btnNo.SetSelected(this.Model.Answer != null && this.Model.Answer == this.Model.YesNoNoLabel);
        }
    }
}
