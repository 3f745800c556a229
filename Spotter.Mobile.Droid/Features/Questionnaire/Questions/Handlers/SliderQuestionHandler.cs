namespace Spotter.Mobile.Droid.Features.Questionnaire.Questions.Handlers
{
    using System;
    using Android.Views;
    using Android.Widget;
    using Core.Features.Questions;

    /// <summary>
    /// Represents a handler for the <see cref="Common.Questions.QuestionType.Slider"/> question type:
    /// a seek bar from SliderMinValue to SliderMaxValue in SliderIncrementValue steps, the value it
    /// gives, and Remove, which clears the answer. The answer is the value as a number.
    /// </summary>
    public class SliderQuestionHandler : QuestionTypeHandler
    {
        private SeekBar seekValue;
        private TextView lblValue;
        private Button btnRemove;

        private double min;
        private double increment;

        public SliderQuestionHandler(Question model) : base(model, Resource.Layout.li_questionnaire_questions_slider)
        {
        }

        protected override void InitializeView()
        {
            this.seekValue = View.FindViewById<SeekBar>(Resource.Id.seekValue);
            this.lblValue = View.FindViewById<TextView>(Resource.Id.lblValue);
            this.btnRemove = View.FindViewById<Button>(Resource.Id.btnRemove);

            this.min = this.Model.SliderMinValue ?? 0;
            this.increment = this.Model.SliderIncrementValue > 0 ? this.Model.SliderIncrementValue.Value : 1;
            var max = this.Model.SliderMaxValue ?? this.min;

            // Positions count steps from the minimum, e.g. 0 to 10 by 0.5 gives 20 positions.
            this.seekValue.Max = (int)Math.Round((max - this.min) / this.increment);
            var value = string.IsNullOrEmpty(this.Model.Answer) ? this.Model.SliderDefaultValue ?? this.min : double.Parse(this.Model.Answer);
            this.seekValue.Progress = (int)Math.Round((value - this.min) / this.increment);
            this.ShowValue();

            this.seekValue.ProgressChanged += this.HandleProgressChanged;
            this.btnRemove.Click += (s, e) =>
            {
                this.SetAnswer(null);
                this.ShowValue();
            };
        }

        private void HandleProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            if (e.FromUser)
            {
                this.SetAnswer((this.min + e.Progress * this.increment).ToString());
                this.ShowValue();
            }
        }

        private void ShowValue()
        {
            this.lblValue.Text = this.Model.Answer;
            this.btnRemove.Visibility = string.IsNullOrEmpty(this.Model.Answer) ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
