/*
 * Edits the title of one question media item in a dialog. The save handler validates the trimmed
 * text against the question's MediaRequireTitle, stores it on the media item, saves the question
 * through the mediator and publishes a message so question views can redraw.
 */
using System;
using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Mobile.Core.Features.QuestionMedia;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Mediator;

namespace Spotter.Mobile.Droid.Features.Questionnaire
{
    /// <summary>
    /// Dialog to title a media item of a question; Initialize must be called before it is shown.
    /// Where the question requires titles an empty one is refused; otherwise the title is saved
    /// with the inspection and MediaTitleChangedMessage published.
    /// </summary>
    public class EditMediaTitleFragment : BaseDialogFragment
    {
        private EditMediaTitleMessage message;
        private EditText txtName;

        private readonly IAsyncMediator mediator;
        private readonly IAlertView alertView;

        public EditMediaTitleFragment()
        {
            // Resolved at construction, so App.Configure must have run before this dialog is
            // created.
            mediator = App.Resolve<IAsyncMediator>();
            alertView = App.Resolve<IAlertView>();
        }

        public void Initialize(EditMediaTitleMessage message)
        {
            this.message = message;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_edit_media_title);

            txtName = view.FindViewById<EditText>(Resource.Id.txtName);
            // Reads message, so Initialize must run before the view is created or this throws a
            // NullReferenceException.
            view.FindViewById<TextView>(Resource.Id.lblHeader).Text = message.Question.Text;

            base.OnCreateView(inflater, container, savedInstanceState);

            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) => Dismiss();
            view.FindViewById<Button>(Resource.Id.btnSave).Click += SaveClicked;

            // A null title shows as an empty box.
            txtName.Text = message.QuestionMedia.Title ?? "";
            txtName.RequestFocus();

            return view;
        }

        private void SaveClicked(object sender, EventArgs e)
        {
            // Trimmed first, so a title of only spaces counts as empty.
            var title = txtName.Text.Trim();
            // MediaRequireTitle is compared with true, so null behaves like false and an empty
            // title is then accepted.
            if (title.Length == 0 && message.Question.MediaRequireTitle == true)
            {
                alertView.ShowError("This question needs a title for each item. Please enter one and try again.", "OK");
                return;
            }

            // An empty title is stored as null, which MediaQuestionHandler shows as "Title
            // required" or "Untitled <type>".
            message.QuestionMedia.Title = title.Length == 0 ? null : title;
            message.QuestionMedia.Modified = DateTime.UtcNow;
            // The whole question is saved, carrying the changed media item with it.
            mediator.Execute(new SaveQuestionCommand(message.Question));
            // Published after the save is started, then the dialog closes.
            Messenger.Publish(new MediaTitleChangedMessage());
            Dismiss();
        }
    }
}
