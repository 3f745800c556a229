/*
 * Handles text questions with either a single-line field or a text area, chosen in the constructor
 * from TextUseTextArea. The single-line field saves through SetAnswer on every text change. The
 * text area cannot be edited in place: a click publishes a popup message that carries SetAnswer as
 * its callback.
 */
namespace Spotter.Mobile.Droid.Features.Questionnaire.Questions.Handlers
{
	using System;
	using Android.Text;
	using Android.Widget;
	using Core.Extensions;
	using Core.Features.Questions;

	/// <summary>
	/// Represents a question handler for the <see cref="Common.Questions.QuestionType.Text"/> question type.
	/// </summary>
	public class TextQuestionHandler : QuestionTypeHandler
	{
		private TextView textViewInUse;
	    private bool enableUserInput;

		/// <summary>
		/// The layout is picked here, and SetUpView must look up the matching control id for that
		/// layout.
		/// </summary>
		public TextQuestionHandler(Question model, bool enableUserInput) : base(model, model.TextUseTextArea.GetValueOrDefault() ? Resource.Layout.li_questionnaire_questions_text_area : Resource.Layout.li_questionnaire_questions_text_entry)
		{
		    this.enableUserInput = enableUserInput;
		}

		protected override void InitializeView()
		{
			this.SetUpView();

			if (!string.IsNullOrEmpty(this.Model.Answer))
			{
				// The stored answer is shown before the TextChanged handler is attached, so
				// loading it does not trigger a save.
				this.textViewInUse.Text = this.Model.Answer;
			}

			// A null limit fails this comparison, so no filter is added.
			if (this.Model.TextCharacterLimit > 0)
			{
				this.textViewInUse.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(this.Model.TextCharacterLimit.Value) });
			}

			if (this.Model.TextIsNumeric != null && this.Model.TextIsNumeric.Value)
			{
				// Allows signed decimal numbers.
				this.textViewInUse.SetRawInputType(Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagSigned | Android.Text.InputTypes.NumberFlagDecimal);
			}

			this.textViewInUse.TextChanged += this.HandleTextChanged;
			// Set last, so it replaces the Enabled value SetUpView gave the single-line field.
			this.textViewInUse.Enabled = this.enableUserInput;
		}

		/// <summary>
		/// Each change saves with the default reload flags.
		/// </summary>
		private void HandleTextChanged(object sender, Android.Text.TextChangedEventArgs e) => this.SetAnswer(this.textViewInUse.Text);

        private void SetUpView()
        {
            if (this.Model.TextUseTextArea.GetValueOrDefault())
            {
                this.textViewInUse = View.FindViewById<TextView>(Resource.Id.txtValueTextArea);
                this.textViewInUse.Clickable = true;
                // With touch focus turned off, taps go to the click handler rather than opening
                // the keyboard.
                this.textViewInUse.FocusableInTouchMode = false;
                this.textViewInUse.Click += this.HandleTextAreaClicked;
            }
            else
            {
                var txtValue = View.FindViewById<TextView>(Resource.Id.txtValue);
                txtValue.Enabled = !this.Model.NeedsAcceptance;
                this.textViewInUse = txtValue;
            }

            this.textViewInUse.Hint = this.Model.GetTextPlaceholder();
        }

        private void HandleTextAreaClicked(object sender, EventArgs e)
        {
            this.Messenger.Publish(new ShowTextAreaPopupMessage(this.Model, this.SetAnswer));
        }
    }
}
