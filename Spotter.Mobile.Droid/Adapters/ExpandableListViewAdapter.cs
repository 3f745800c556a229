/*
 * Shows groups of objects as header rows, with each group's members as child rows under it, for an
 * Android expandable list. The holder types given as generic arguments build and fill the rows.
 * For each row requested, GetGroupView and GetChildView either inflate a new view from the
 * holder's layout id, or reuse a recycled view and recover its holder from the view's Tag. They
 * then bind the item at that position. Counts and bindings all read Items, so SetItems swaps the
 * data used on the next layout pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Common.UI;
using Torvevik.Core.Mobile.Droid.UI.ListViewAdapters;
using Spotter.Mobile.Core.Features.Components;

namespace Spotter.Mobile.Droid.Adapters
{
    public class ExpandableListViewAdapter<TObject, THeaderViewHolder, TItemViewHolder> : BaseExpandableListAdapter where TObject : new()
                                                                                                                    where THeaderViewHolder : BaseListViewCell<
                                                                                                                        ListViewGroup<TObject>>,
                                                                                                                        new() where TItemViewHolder : BaseListViewCell<TObject>, new()
    {
        protected readonly Activity Context;
        /// <summary>
        /// Holds the caller's list by reference, so later changes to that list are seen by counts
        /// and binding.
        /// </summary>
        protected List<ListViewGroup<TObject>> Items;

        public ExpandableListViewAdapter(Activity context, List<ListViewGroup<TObject>> items)
        {
            Context = context;
            Items = items;
        }

        public event SelectedItemChangedEvent<TObject> ChildClick;
        public event SelectedItemChangedEvent<ListViewGroup<TObject>> HeaderClick;

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            THeaderViewHolder holder;

            View view;
            // A null convertView means there is no recycled row, so a holder is created and stored
            // in Tag, where the reuse branch below expects to find it.
            if (convertView == null)
            {
                holder = new THeaderViewHolder();
                view = Context.LayoutInflater.Inflate(holder.GetLayoutId(), null);
                holder.InitializeViewHolder(view);
                view.Tag = holder;

                // The handler is attached only at inflation, and only if HeaderClick has
                // subscribers then; views inflated with no subscribers never report clicks. The
                // holder's CurrentItem is read at click time, so a recycled view reports the group
                // it is bound to now.
                if (HeaderClick != null)
                {
                    view.Click += (sender, e) => HeaderClick(holder.CurrentItem);
                }
            }
            else
            {
                view = convertView;
                holder = (THeaderViewHolder) view.Tag;
            }

            // Binding runs for new and recycled views alike; a reused view would otherwise keep
            // showing the group it last held.
            holder.BindItem(Items[groupPosition]);
            return view;
        }
        
        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView,
            ViewGroup parent)
        {
            TItemViewHolder holder;

            View view;
            if (convertView == null)
            {
                holder = new TItemViewHolder();
                view = Context.LayoutInflater.Inflate(holder.GetLayoutId(), null);
                holder.InitializeViewHolder(view);
                view.Tag = holder;

                if (ChildClick != null)
                {
                    view.Click += (sender, e) => ChildClick(holder.CurrentItem);
                }
            }
            else
            {
                view = convertView;
                holder = (TItemViewHolder)view.Tag;
            }

            // Indexes the group's own item collection by childPosition, so childPosition must be
            // below that group's count from GetChildrenCount.
            holder.BindItem(Items[groupPosition].Items[childPosition]);
            return view;
        }

        public override int GetChildrenCount(int groupPosition) => Items[groupPosition].Items.Count();
        
        public override int GroupCount => Items.Count;

        /// <summary>
        /// Only replaces the reference; no change notification is raised here.
        /// </summary>
        public void SetItems(List<ListViewGroup<TObject>> items)
        {
            Items = items;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition) => null;
        
        /// <summary>
        /// Ids are positions within a group, so the same id repeats across groups: the first child
        /// of group 0 and of group 2 both get id 0.
        /// </summary>
        public override long GetChildId(int groupPosition, int childPosition) => childPosition;

        public override Java.Lang.Object GetGroup(int groupPosition) => null;
        
        public override long GetGroupId(int groupPosition) => groupPosition;

        public override bool IsChildSelectable(int groupPosition, int childPosition) => true;
        
        // Ids are positions, which do not follow a group or child when the items change.
        public override bool HasStableIds => false;

    }
}
