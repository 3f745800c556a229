using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Mediator;

namespace Spotter.Mobile.Droid.Features.Questionnaire
{
    /// <summary>
    /// Dialog to rename the current inspection. An empty name is refused; otherwise the inspection
    /// is saved and the questionnaire told its name changed.
    /// </summary>
    public class EditInspectionNameFragment : BaseDialogFragment
    {
        private EditText txtName;

        private readonly IAsyncMediator mediator;
        private readonly IAlertView alertView;

        public EditInspectionNameFragment()
        {
            mediator = App.Resolve<IAsyncMediator>();
            alertView = App.Resolve<IAlertView>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_edit_inspection_name);

            txtName = view.FindViewById<EditText>(Resource.Id.txtName);

            base.OnCreateView(inflater, container, savedInstanceState);

            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) => Dismiss();
            view.FindViewById<Button>(Resource.Id.btnSave).Click += SaveClicked;

            txtName.Text = App.CurrentInspection.Name;
            txtName.RequestFocus();
            txtName.SetSelection(txtName.Text.Length);

            return view;
        }

        private void SaveClicked(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(txtName.Text))
            {
                alertView.ShowError("Name cannot be empty! Please specify a name and try again.", "OK");
                return;
            }

            App.CurrentInspection.Name = txtName.Text;
            mediator.Execute(new SaveInspectionCommand(App.CurrentInspection));
            Messenger.Publish(new InspectionNameChangedMessage());
            Dismiss();
        }
    }
}
