/*
 * Renders a signature question. The first stored media item is treated as the signature, and the
 * buttons hand the work to a popup message or a mediator command. Remove clears the signature and
 * the answer through SetAnswer.
 */
namespace Spotter.Mobile.Droid.Features.Questionnaire.Questions.Handlers
{
    using System.Linq;
    using Android.Views;
    using Android.Widget;
    using Core.Features.QuestionMedia;
    using Core.Features.Questions;
    using Core.Mediator;
    using Extensions;
    using Torvevik.Core.Mobile.Common.PlatformServices;

    /// <summary>
    /// Represents a handler for the <see cref="Common.Questions.QuestionType.Signature"/> question
    /// type: the signature's image once there is one; Sign opens the signature popup, which saves
    /// the drawing and answers through SetAnswer; Remove deletes the signature and its file.
    /// </summary>
    public class SignatureQuestionHandler : QuestionTypeHandler
    {
        private readonly bool editable;

        public SignatureQuestionHandler(Question model, bool editable) : base(model, Resource.Layout.li_questionnaire_questions_signature)
        {
            this.editable = editable;
        }

        protected override void InitializeView()
        {
            // Only the first item counts as the signature; any further items are ignored here.
            var signature = this.Model.Media.FirstOrDefault();
            var imgSignature = View.FindViewById<ImageView>(Resource.Id.imgSignature);
            // Visibility is set only when a signature exists; otherwise the image keeps the state
            // the layout gives it.
            if (signature != null)
            {
                imgSignature.Visibility = ViewStates.Visible;
                imgSignature.SetImage(App.Resolve<IFileStorageService>().GetFullPath(signature.FilePath), false);
            }

            var btnSign = View.FindViewById<Button>(Resource.Id.btnSign);
            btnSign.Text = signature == null ? "Sign" : "Sign again";
            btnSign.Visibility = this.editable ? ViewStates.Visible : ViewStates.Gone;
            // SetAnswer travels with the message, so the popup can answer this question directly.
            btnSign.Click += (s, e) => this.Messenger.Publish(new ShowSignaturePopupMessage(this.Model, this.SetAnswer));

            var btnRemoveSignature = View.FindViewById<Button>(Resource.Id.btnRemoveSignature);
            // Shown only when editing is allowed and there is something to remove.
            btnRemoveSignature.Visibility = this.editable && signature != null ? ViewStates.Visible : ViewStates.Gone;
            btnRemoveSignature.Click += (s, e) => this.Remove();
        }

        private void Remove()
        {
            // Execute is called without awaiting its result, and the answer is cleared right
            // after.
            App.Resolve<IAsyncMediator>().Execute(new RemoveSignatureCommand { Question = this.Model });
            this.SetAnswer(null, true);
        }
    }
}
