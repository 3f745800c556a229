using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using Spotter.Mobile.Core.Features.Components;
using Spotter.Mobile.Core.Features.Dashboard;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Droid.Adapters;

namespace Spotter.Mobile.Droid.Features.Dashboard
{
    /// <summary>
    /// The signed-in user's inspections, grouped by status.
    /// </summary>
    [Activity(Label = "Dashboard")]
    public class DashboardActivity : BaseActivity
    {
        private ExpandableListView lstInspections;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_dashboard);

            lstInspections = FindViewById<ExpandableListView>(Resource.Id.lstInspections);
        }

        protected override void Configure()
        {
            LoadInspections();
        }

        private async void LoadInspections()
        {
            // An empty vault matches the inspections kept outside any vault.
            var viewModels = new List<InspectionViewModel>();
            await Mediator.RequestAsync(new GetDashboardLocalInspectionsQuery { PEVault_PEId = "", DateRange = Tuple.Create<DateTime?, DateTime?>(null, null) },
                result => viewModels = result);

            var groups = new List<ListViewGroup<InspectionViewModel>>();
            await Mediator.RequestAsync(new GetInspectionViewModelGroupsQuery { ViewModels = viewModels }, result => groups = result);

            lstInspections.SetAdapter(new ExpandableListViewAdapter<InspectionViewModel, InspectionCellHeader, InspectionCell>(this, groups));
            for (var i = 0; i < groups.Count; i++)
            {
                lstInspections.ExpandGroup(i);
            }
        }
    }
}
