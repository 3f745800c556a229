using System;
using System.Linq;
using Android.Views;
using Android.Widget;
using Spotter.Mobile.Core.Features.Dashboard;
using Spotter.Mobile.Core.Features.Inspections;

namespace Spotter.Mobile.Droid.Features.Dashboard
{
    /// <summary>
    /// The actions of one dashboard row, each where the inspection allows it: Copy for a submitted
    /// one held on the device, Delete for one held on the device, Routing history for one with
    /// routes. Initialize must supply the inspection and what Copy and Delete do.
    /// </summary>
    public class InspectionActionsFragment : BaseDialogFragment
    {
        private Inspection inspection;
        private Action copy;
        private Action delete;

        public void Initialize(Inspection inspection, Action copy, Action delete)
        {
            this.inspection = inspection;
            this.copy = copy;
            this.delete = delete;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_inspection_actions);

            base.OnCreateView(inflater, container, savedInstanceState);

            view.FindViewById<TextView>(Resource.Id.lblTitle).Text = inspection.Name;
            Offer(view, Resource.Id.btnCopy, inspection.IsSubmitted && inspection.InspectionOnDevice, copy);
            Offer(view, Resource.Id.btnDelete, inspection.InspectionOnDevice, delete);
            Offer(view, Resource.Id.btnHistory, inspection.Routes.Any(), () => Messenger.Publish(new OpenRoutingInformationMessage(inspection)));
            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) => Dismiss();

            return view;
        }

        /// <summary>
        /// Shows the button where the action is allowed; a tap closes this dialog, then acts.
        /// </summary>
        private void Offer(View view, int id, bool allowed, Action action)
        {
            var button = view.FindViewById<Button>(id);
            button.Visibility = allowed ? ViewStates.Visible : ViewStates.Gone;
            button.Click += (s, e) =>
            {
                Dismiss();
                action();
            };
        }
    }
}
