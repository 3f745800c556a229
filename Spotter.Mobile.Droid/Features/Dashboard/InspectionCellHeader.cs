/*
 * Binds a group header row in an inspection list, showing the group's title with the number of
 * inspections it holds.
 */
using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Droid.UI.ListViewAdapters;
using Spotter.Mobile.Core.Features.Components;
using Spotter.Mobile.Core.Features.Inspections;

namespace Spotter.Mobile.Droid.Features.Dashboard
{
    public class InspectionCellHeader : BaseListViewCell<ListViewGroup<InspectionViewModel>>
    {
        private TextView lblHeader;

        public override int GetLayoutId()
        {
            return Resource.Layout.layout_inspection_header;
        }

        public override void InitializeViewHolder(View view)
        {
            lblHeader = view.FindViewById<TextView>(Resource.Id.lblHeader);
        }

        protected override void OnItemBound()
        {
            // A group headed Completed that holds three items shows Completed (3); the count is
            // read when the row is bound.
            lblHeader.Text = $"{CurrentItem.Header} ({CurrentItem.Items.Count})";
        }
    }
}
