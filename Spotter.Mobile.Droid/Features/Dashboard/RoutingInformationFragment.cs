/*
 * Dialog that lists an inspection's routes as text lines sorted by date, mapped through
 * AutoMapper, and closes on Done.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using AutoMapper;
using Torvevik.Core.Mobile.Droid.Configuration;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Routing;

namespace Spotter.Mobile.Droid.Features.Dashboard
{
    /// <summary>
    /// The routing history of an inspection, oldest first: who sent it to whom, when, with the
    /// note. Initialize must supply the inspection.
    /// </summary>
    public class RoutingInformationFragment : BaseDialogFragment
    {
        private Inspection inspection;

        public void Initialize(Inspection inspection)
        {
            this.inspection = inspection;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_routing_information);

            base.OnCreateView(inflater, container, savedInstanceState);

            // Ascending by Date; OrderBy is stable, so routes with equal dates keep their stored
            // order. Mapping after sorting keeps that order.
            var routes = Mapper.Map<List<InspectionRouteViewModel>>(inspection.Routes.OrderBy(x => x.Date).ToList());
            // Each line reads "<from> to <to>, <date>: <note>"; the date uses the view model's
            // default string form.
            var lines = routes.Select(x => $"{x.FromUser} to {x.ToUser}, {x.Date}: {x.Note}").ToList();
            // A plain ArrayAdapter over strings with the spinner_item layout, so rows are not
            // tappable in any routing-specific way.
            view.FindViewById<ListView>(Resource.Id.lstRoutes).Adapter = new ArrayAdapter(AppState.CurrentActivity, Resource.Layout.spinner_item, lines);
            view.FindViewById<Button>(Resource.Id.btnDone).Click += (s, e) => Dismiss();

            return view;
        }
    }
}
