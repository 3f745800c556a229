/*
 * Binds an InspectionViewModel to a dashboard list row. The base cell inflates the layout,
 * InitializeViewHolder caches its two labels once, and OnItemBound refills them for each item the
 * row shows.
 */
using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Droid.UI.ListViewAdapters;
using Spotter.Mobile.Core.Features.Inspections;

namespace Spotter.Mobile.Droid.Features.Dashboard
{
    /// <summary>
    /// List row for one inspection: its name and when it was last changed or submitted.
    /// </summary>
    public class InspectionCell : BaseListViewCell<InspectionViewModel>
    {
        private TextView lblName;
        private TextView lblDate;

        public override int GetLayoutId()
        {
            return Resource.Layout.layout_inspection_cell;
        }

        public override void InitializeViewHolder(View view)
        {
            // Looked up once per inflated view; OnItemBound reuses these fields, so it depends on
            // this running first.
            lblName = view.FindViewById<TextView>(Resource.Id.lblName);
            lblDate = view.FindViewById<TextView>(Resource.Id.lblDate);
        }

        protected override void OnItemBound()
        {
            lblName.Text = CurrentItem.Item.Name;
            // "g" is the current culture's short date plus short time pattern.
            lblDate.Text = CurrentItem.ModifiedDate.ToString("g");
        }
    }
}
