/*
 * Shows a dialog that asks for an inspection name, prefilled from Initialize, and publishes the
 * chosen name through the messenger together with whether it is for a copy. Initialize has to run
 * before the view is created, because OnCreateView copies the stored name into the text box.
 */
using Android.Views;
using Android.Widget;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Mobile.Core.Features.Inspections;

namespace Spotter.Mobile.Droid.Features.Dashboard
{
    public class SpecifyInspectionNameFragment : BaseDialogFragment
    {
        private string name;
        private bool isCopy;

        private EditText txtName;
        private Button btnBegin;
        private Button btnCancel;

        private readonly IMessenger messenger;
        private readonly IAlertView alertView;

        public SpecifyInspectionNameFragment() :base()
        {
            alertView = App.Resolve<IAlertView>();
            messenger = App.Resolve<IMessenger>();
        }

        public void Initialize(string name, bool isCopy = false)
        {
            this.name = name;
            this.isCopy = isCopy;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_specify_inspection_name);

            txtName = view.FindViewById<EditText>(Resource.Id.txtName);
            btnBegin = view.FindViewById<Button>(Resource.Id.btnBegin);
            btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);

            base.OnCreateView(inflater, container, savedInstanceState);

            btnBegin.Click += SaveClicked;
            btnCancel.Click += (s, e) => Dismiss();

            txtName.Text = name;
            txtName.RequestFocus();
            // Puts the cursor after the prefilled text so typing extends it.
            txtName.SetSelection(txtName.Text.Length);

            return view;
        }

        private void SaveClicked(object sender, System.EventArgs e)
        {
            // Only null or empty text is refused; a name made only of spaces passes and is
            // published.
            if (string.IsNullOrEmpty(txtName.Text))
            {
                alertView.ShowError("Name cannot be empty! Please specify a name and try again.", "OK");
            }
            else
            {
                // Publishes before dismissing; after the empty-name error the dialog stays open
                // for another try.
                messenger.Publish(new InspectionNameSpecifiedMessage(txtName.Text, isCopy));
                Dismiss();
            }
        }
    }
}
