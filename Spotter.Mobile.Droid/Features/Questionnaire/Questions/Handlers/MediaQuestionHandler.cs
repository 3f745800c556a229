/*
 * Renders a media question as one inflated row per stored media item plus Take and Choose buttons.
 * Each button publishes a message carrying the question and, for per-item buttons, the item. This
 * class never changes Model.Media itself. The editable flag, fixed at construction, hides every
 * button that would change the question.
 */
namespace Spotter.Mobile.Droid.Features.Questionnaire.Questions.Handlers
{
    using System.Linq;
    using Android.Views;
    using Android.Widget;
    using Common.Questions;
    using Core.Features.QuestionMedia;
    using Core.Features.Questions;
    using Extensions;
    using Torvevik.Core.Mobile.Droid.Configuration;

    /// <summary>
    /// Represents a handler for the <see cref="QuestionType.Media"/> question type: each item with
    /// its thumbnail (a photo's) and title, and Title, View and Delete; Take and Choose ask the
    /// questionnaire for the camera or the gallery. Without MediaAllowMultiple they are offered
    /// only while the question has no item. The questionnaire adds and removes the items.
    /// </summary>
    public class MediaQuestionHandler : QuestionTypeHandler
    {
        /// <summary>
        /// Fixed for the handler's lifetime; editing rights are not re-read after construction.
        /// </summary>
        private readonly bool editable;

        public MediaQuestionHandler(Question model, bool editable) : base(model, Resource.Layout.li_questionnaire_questions_media)
        {
            this.editable = editable;
        }

        protected override void InitializeView()
        {
            var layoutMedia = View.FindViewById<LinearLayout>(Resource.Id.layoutMedia);
            // One row per item in stored order; the view is built once here, so adding or removing
            // items needs a fresh view.
            foreach (var media in this.Model.Media)
            {
                layoutMedia.AddView(this.MediaView(media));
            }

            // With MediaAllowMultiple true the buttons show whenever editable; null or false
            // behaves like false, so one existing item hides them. A read-only handler never shows
            // them.
            var offered = this.editable && (this.Model.MediaAllowMultiple == true || !this.Model.Media.Any());
            var btnTake = View.FindViewById<Button>(Resource.Id.btnTake);
            var btnChoose = View.FindViewById<Button>(Resource.Id.btnChoose);
            btnTake.Visibility = offered ? ViewStates.Visible : ViewStates.Gone;
            btnChoose.Visibility = offered ? ViewStates.Visible : ViewStates.Gone;
            btnTake.Click += (s, e) => this.Messenger.Publish(new CaptureMediaMessage(this.Model));
            btnChoose.Click += (s, e) => this.Messenger.Publish(new ChooseMediaMessage(this.Model));
        }

        private View MediaView(QuestionMedia media)
        {
            // Inflated with no parent, so the root element's layout_ attributes are not applied
            // when it is created.
            var view = AppState.CurrentActivity.LayoutInflater.Inflate(Resource.Layout.layout_question_media, null);

            var imgThumbnail = view.FindViewById<ImageView>(Resource.Id.imgThumbnail);
            // Only photos get a thumbnail; other media types hide the image view entirely.
            if (media.MediaType == MediaType.Photo)
            {
                imgThumbnail.SetImage(media.FilePath);
            }
            else
            {
                imgThumbnail.Visibility = ViewStates.Gone;
            }

            // Falls back in order: the title; "Title required" when MediaRequireTitle is true;
            // else "Untitled " plus the lower-cased type, such as "Untitled photo".
            view.FindViewById<TextView>(Resource.Id.lblMediaTitle).Text = !string.IsNullOrEmpty(media.Title) ? media.Title
                : this.Model.MediaRequireTitle == true ? "Title required" : $"Untitled {media.MediaType.ToString().ToLowerInvariant()}";

            var btnEditTitle = view.FindViewById<Button>(Resource.Id.btnEditTitle);
            var btnDeleteMedia = view.FindViewById<Button>(Resource.Id.btnDeleteMedia);
            btnEditTitle.Visibility = this.editable ? ViewStates.Visible : ViewStates.Gone;
            btnDeleteMedia.Visibility = this.editable ? ViewStates.Visible : ViewStates.Gone;
            // Each lambda captures that iteration's media, because C# gives each foreach iteration
            // its own variable.
            btnEditTitle.Click += (s, e) => this.Messenger.Publish(new EditMediaTitleMessage(this.Model, media));
            // View stays available on read-only questions; only editing and deleting are hidden.
            view.FindViewById<Button>(Resource.Id.btnViewMedia).Click += (s, e) => this.Messenger.Publish(new ShowMediaMessage(this.Model, media));
            btnDeleteMedia.Click += (s, e) => this.Messenger.Publish(new DeleteMediaMessage(this.Model, media));

            return view;
        }
    }
}
