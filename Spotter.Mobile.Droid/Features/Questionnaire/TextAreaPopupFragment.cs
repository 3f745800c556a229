/*
 * Fills a dialog from a stored text-area question message and returns the edited text through that
 * message's answer action. Initialize keeps the message, and OnCreateView builds the view from it:
 * the question text as header, the current answer in the box and the question's placeholder as
 * hint. Cancel only closes the dialog.
 */
using Android.Views;
using Android.Widget;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.Questions;

namespace Spotter.Mobile.Droid.Features.Questionnaire
{
    /// <summary>
    /// Edits a text-area question's answer in a larger box; Save hands the text to the question's
    /// handler, which saves it and reloads the questions to show it.
    /// </summary>
    public class TextAreaPopupFragment : BaseDialogFragment
    {
        private ShowTextAreaPopupMessage message;
        private EditText txtText;

        /// <summary>
        /// Initialize must be called before the view is created, because OnCreateView reads
        /// message.Question with no null check.
        /// </summary>
        public void Initialize(ShowTextAreaPopupMessage message)
        {
            this.message = message;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_text_area_popup);

            txtText = view.FindViewById<EditText>(Resource.Id.txtText);
            view.FindViewById<TextView>(Resource.Id.lblHeader).Text = message.Question.Text;

            base.OnCreateView(inflater, container, savedInstanceState);

            // The box starts with the current answer, so tapping Save without editing hands back
            // the same text.
            txtText.Text = message.Question.Answer;
            txtText.Hint = message.Question.GetTextPlaceholder();
            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) => Dismiss();
            view.FindViewById<Button>(Resource.Id.btnSave).Click += SaveClicked;

            return view;
        }

        private void SaveClicked(object sender, System.EventArgs e)
        {
            Dismiss();
            message.SetAnswerAction(txtText.Text, true, false);
        }
    }
}
