/*
 * Binds a CategoryViewModel to a questionnaire list row; labels are cached once per view and
 * refilled from the current item each time it is bound.
 */
using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Droid.UI.ListViewAdapters;
using Spotter.Mobile.Core.Features.Categories;

namespace Spotter.Mobile.Droid.Features.Questionnaire
{
    /// <summary>
    /// List row for one category: its name, and "Complete" once it is.
    /// </summary>
    public class CategoryCell : BaseListViewCell<CategoryViewModel>
    {
        private TextView lblName;
        private TextView lblStatus;

        public override int GetLayoutId()
        {
            return Resource.Layout.layout_category_cell;
        }

        public override void InitializeViewHolder(View view)
        {
            lblName = view.FindViewById<TextView>(Resource.Id.lblName);
            lblStatus = view.FindViewById<TextView>(Resource.Id.lblStatus);
        }

        protected override void OnItemBound()
        {
            lblName.Text = CurrentItem.Item.Name;
            // Set on every bind, so a reused row never keeps the selected state of the category it
            // showed before.
            lblName.Selected = CurrentItem.IsSelected;
            // Gone rather than Invisible, so the status takes no space for incomplete categories.
            lblStatus.Visibility = CurrentItem.IsComplete ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
