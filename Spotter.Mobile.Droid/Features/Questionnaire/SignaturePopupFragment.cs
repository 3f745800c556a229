using System.IO;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Mobile.Core.Features.QuestionMedia;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Mediator;
using Spotter.Mobile.Droid.Features.Components;

namespace Spotter.Mobile.Droid.Features.Questionnaire
{
    /// <summary>
    /// Dialog to sign a signature question; Initialize must be called before it is shown. Done
    /// saves the drawing as a JPEG in place of any earlier signature and answers the question
    /// through the message's action; a blank surface is refused. Cancel leaves the question as it was.
    /// </summary>
    public class SignaturePopupFragment : BaseDialogFragment
    {
        private ShowSignaturePopupMessage message;
        private SignatureView viewSignature;

        private readonly IAsyncMediator mediator;
        private readonly IAlertView alertView;

        public SignaturePopupFragment()
        {
            mediator = App.Resolve<IAsyncMediator>();
            alertView = App.Resolve<IAlertView>();
        }

        public void Initialize(ShowSignaturePopupMessage message)
        {
            this.message = message;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_signature);

            viewSignature = view.FindViewById<SignatureView>(Resource.Id.viewSignature);
            view.FindViewById<TextView>(Resource.Id.lblHeader).Text = message.Question.Text;

            base.OnCreateView(inflater, container, savedInstanceState);

            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) => Dismiss();
            view.FindViewById<Button>(Resource.Id.btnDone).Click += DoneClicked;

            return view;
        }

        private void DoneClicked(object sender, System.EventArgs e)
        {
            if (viewSignature.IsBlank)
            {
                alertView.ShowError("Please sign before tapping Done.", "OK");
                return;
            }

            using (var stream = new MemoryStream())
            {
                viewSignature.GetImage().Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
                mediator.Execute(new SaveSignatureToQuestionCommand { Stream = stream, Question = message.Question });
            }

            message.SetAnswerAction(null, true, false);
            Dismiss();
        }
    }
}
