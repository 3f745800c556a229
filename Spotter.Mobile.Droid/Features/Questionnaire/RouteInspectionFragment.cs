/*
 * Dialog that picks one user and routes the inspection to them. The view is returned before
 * LoadUsers finishes, because LoadUsers is async void and fills the list when the query answers. A
 * tap marks exactly one user selected and enables Send. Send stores a RouteOnlyInspectionCommand
 * on the inspection, saves it, queues the upload and returns to the dashboard.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using AutoMapper;
using Torvevik.Core.Mobile.Droid.Configuration;
using Spotter.Common.Users;
using Spotter.Mobile.Core.Features.Dashboard;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Inspections.Syncing;
using Spotter.Mobile.Core.Features.Users;
using Spotter.Mobile.Core.Mediator;
using RouteOnlyInspectionCommand = Spotter.Common.Inspections.RouteOnlyInspectionCommand;

namespace Spotter.Mobile.Droid.Features.Questionnaire
{
    /// <summary>
    /// Routes the inspection to another user of the tenant with a note: Route stores the routing
    /// information and queues the upload, which sends it to inspection/routetouser and then
    /// removes it from this device; the dashboard shows it En Route meanwhile. Initialize must
    /// supply the inspection.
    /// </summary>
    public class RouteInspectionFragment : BaseDialogFragment
    {
        private readonly IAsyncMediator mediator;
        private Inspection inspection;
        /// <summary>
        /// Starts empty and is replaced in LoadUsers; the ItemClick handler and Send read whichever
        /// list is current.
        /// </summary>
        private List<UserViewModel> users = new List<UserViewModel>();
        private ListView lstUsers;
        private EditText txtNote;
        private Button btnSend;

        public RouteInspectionFragment()
        {
            mediator = App.Resolve<IAsyncMediator>();
        }

        public void Initialize(Inspection inspection)
        {
            this.inspection = inspection;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_route_inspection);

            lstUsers = view.FindViewById<ListView>(Resource.Id.lstUsers);
            txtNote = view.FindViewById<EditText>(Resource.Id.txtNote);
            btnSend = view.FindViewById<Button>(Resource.Id.btnSend);

            base.OnCreateView(inflater, container, savedInstanceState);

            lstUsers.ItemClick += (s, e) =>
            {
                // Position indexes users directly, which holds because the adapter lists names in
                // the same order.
                users.ForEach(x => x.IsSelected = x == users[e.Position]);
                // Enabled only after a pick, so RouteClicked always finds a selected user.
                btnSend.Enabled = true;
            };
            btnSend.Click += RouteClicked;
            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) => Dismiss();

            // Not awaited, so the list stays empty until the users query calls back.
            LoadUsers();
            return view;
        }

        /// <summary>
        /// The tenant's users other than the signed-in one.
        /// </summary>
        private async void LoadUsers()
        {
            var all = new List<UserDto>();
            // The result arrives through the callback; if it is never called, all stays empty and
            // so does the list.
            await mediator.RequestAsync(new GetUsersQuery(), result => all = result);

            // Drops the signed-in user by matching on App.UserId, so nobody can route to
            // themselves.
            users = Mapper.Map<List<UserViewModel>>(all.Where(x => x.Id != App.UserId).ToList());
            lstUsers.Adapter = new ArrayAdapter(AppState.CurrentActivity, Resource.Layout.spinner_item, users.Select(x => x.Name).ToList());
        }

        private void RouteClicked(object sender, System.EventArgs e)
        {
            // First throws if no user is selected; the Send enabling above guards against that.
            var user = users.First(x => x.IsSelected);
            // Only the inspection's Id, the target user and the note are sent; the note may be
            // empty.
            inspection.RoutingInformation = new RouteOnlyInspectionCommand { InspectionId = inspection.Id, ToUserId = user.Id, Note = txtNote.Text };
            // Saved before the upload is queued, so the stored copy already carries the routing
            // information.
            mediator.Execute(new SaveInspectionCommand(inspection));
            App.Resolve<IInspectionSyncManager>().EnqueueUpload(inspection);

            Dismiss();
            Messenger.Publish(new ShowDashboardMessage());
        }
    }
}
