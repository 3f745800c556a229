/*
 * Shows a dialog for an inspection that is already completed, offering to open its PDF, open the
 * inspection itself, or close. Initialize must hand over the inspection before any button is
 * pressed, since each open handler publishes that stored inspection through the messenger resolved
 * at construction; acting on those requests is left to whoever subscribes to the messages.
 */
using Android.Views;
using Android.Widget;
using Torvevik.Core.Common.PubSub;
using Spotter.Mobile.Core.Features.Dashboard;
using Spotter.Mobile.Core.Features.Inspections;

namespace Spotter.Mobile.Droid.Features.Dashboard
{
    public class CompletedInspectionFragment : BaseDialogFragment
    {
        private Inspection inspection;

        private Button btnPdf;
        private Button btnInspection;
        private Button btnCancel; 

        private readonly IMessenger messenger;

        public CompletedInspectionFragment() : base()
        {
            messenger = App.Resolve<IMessenger>();
        }

        public void Initialize(Inspection inspection)
        {
            this.inspection = inspection;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_completed_inspection);

            btnPdf = view.FindViewById<Button>(Resource.Id.btnPdf);
            btnInspection = view.FindViewById<Button>(Resource.Id.btnInspection);
            btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);

            base.OnCreateView(inflater, container, savedInstanceState);

            btnPdf.Click += PdfClicked;
            btnInspection.Click += InspectionClicked;
            btnCancel.Click += CancelClicked;

            return view;
        }

        private void PdfClicked(object sender, System.EventArgs e)
        {
            // The dialog stays open here, unlike with the inspection button, so the user can still
            // pick another action after asking for the PDF.
            messenger.Publish(new OpenInspectionPdfMessage(inspection));
        }

        private void InspectionClicked(object sender, System.EventArgs e)
        {
            // Dismissing first closes this dialog before subscribers react to the message.
            Dismiss();

            messenger.Publish(new OpenInspectionMessage(inspection));
        }

        private void CancelClicked(object sender, System.EventArgs e)
        {
            Dismiss();
        }

    }
}
