/*
 * Shows one stored photo in a dialog. The header uses the media title or falls back to the
 * question's text. The image view is built in code with a height limit and added to the preview
 * layout before the base setup runs.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid.Configuration;
using Spotter.Mobile.Core.Features.QuestionMedia;
using Spotter.Mobile.Droid.Features.Components;

namespace Spotter.Mobile.Droid.Features.Questionnaire
{
    /// <summary>
    /// Dialog showing a photo of a question whole, as stored, under its title (or the question's
    /// text); Initialize must be called before it is shown.
    /// </summary>
    public class MediaViewerFragment : BaseDialogFragment
    {
        /// <summary>
        /// The height limit given to each MaxHeightImageView this dialog creates.
        /// </summary>
        private const int MaxImageHeight = 1200;

        private ShowMediaMessage message;

        public void Initialize(ShowMediaMessage message)
        {
            this.message = message;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_media_viewer);

            var media = message.QuestionMedia;
            // An empty or null title falls back to the question text.
            view.FindViewById<TextView>(Resource.Id.lblHeader).Text = string.IsNullOrEmpty(media.Title) ? message.Question.Text : media.Title;

            // Given the imgMedia ID in code, since this view is not inflated from a layout.
            var image = new MaxHeightImageView(AppState.CurrentActivity, MaxImageHeight) { Id = Resource.Id.imgMedia };
            // The stored FilePath goes through GetFullPath before decoding. DecodeFile reads the
            // whole file and returns null when it cannot decode it.
            image.SetImageBitmap(BitmapFactory.DecodeFile(App.Resolve<IFileStorageService>().GetFullPath(media.FilePath)));
            view.FindViewById<LinearLayout>(Resource.Id.layoutPreview).AddView(image);

            base.OnCreateView(inflater, container, savedInstanceState);

            view.FindViewById<Button>(Resource.Id.btnDone).Click += (s, e) => Dismiss();

            return view;
        }
    }
}
