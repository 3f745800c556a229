/*
 * Adapts an object list to a ListView. Each row's views are held by a TCell kept in the row view's
 * Tag, so recycled rows skip inflating and view lookup.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Torvevik.Core.Mobile.Droid.UI.ListViewAdapters
{
    /// <summary>
    /// Shows row i of the list as item i, each row through a TCell.
    /// </summary>
    public class ObjectCellListViewAdapter<TObject, TCell> : BaseAdapter where TCell : BaseListViewCell<TObject>, new()
    {
        private readonly Activity context;
        private List<TObject> items;

        public ObjectCellListViewAdapter(Activity context, List<TObject> items)
        {
            this.context = context;
            this.items = items;
        }

        public override int Count => items.Count;

        /// <summary>
        /// Count and GetView read the new list from then on, and the list view is not notified
        /// here.
        /// </summary>
        public void SetItems(List<TObject> items)
        {
            this.items = items;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            TCell cell;
            if (view == null)
            {
                cell = new TCell();
                view = context.LayoutInflater.Inflate(cell.GetLayoutId(), null);
                cell.InitializeViewHolder(view);
                view.Tag = cell;
            }
            else
            {
                // A recycled row already carries the cell made for it, so only binding is left.
                cell = (TCell)view.Tag;
            }

            // Binding runs for new and recycled rows alike, since a recycled view still shows its
            // previous item.
            cell.BindItem(items[position]);
            return view;
        }
    }
}
