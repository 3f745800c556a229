// Stands in for Android.Widget and Android.Text of Xamarin.Android's Mono.Android: widgets that keep their state
// (text, visibility, enabled, checked, selection, adapters) and raise their events, and the adapters that give
// list, spinner and expandable list views their rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.StandIn;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        private string text = "";
        private IInputFilter[] filters = new IInputFilter[0];

        public TextView(Context context) : base(context)
        {
        }

        /// <summary>
        /// The attribute set is ignored here, unlike Android, which applies the XML attributes it
        /// carries, such as text and hint.
        /// </summary>
        public TextView(Context context, IAttributeSet attrs) : base(context)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// Null reads back as empty; length filters cut the text, and watchers hear of every change.
        /// </summary>
        public virtual string Text
        {
            get => text;
            set
            {
                value ??= "";
                foreach (var filter in filters.OfType<InputFilterLengthFilter>())
                {
                    value = value.Length > filter.Max ? value.Substring(0, filter.Max) : value;
                }

                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }

        public virtual string Hint { get; set; }

        public void SetText(Java.Lang.ICharSequence text, BufferType type) => Text = text?.ToString();

        /// <summary>
        /// Colours and typefaces are not drawn on this device.
        /// </summary>
        public virtual void SetTextColor(Color color)
        {
        }

        public virtual void SetTypeface(Typeface tf, TypefaceStyle style)
        {
        }

        public virtual void SetFilters(IInputFilter[] filters) => this.filters = filters;

        /// <summary>
        /// Input types choose the on-screen keyboard, which this device does not have.
        /// </summary>
        public virtual void SetRawInputType(InputTypes type)
        {
        }

        public enum BufferType
        {
            Normal = 0
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        /// <summary>
        /// There is no cursor to move.
        /// </summary>
        public void SetSelection(int index)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class CompoundButton : Button
    {
        protected CompoundButton(Context context) : base(context)
        {
        }

        public virtual bool Checked { get; set; }

        /// <summary>
        /// A tap toggles the check before the click listeners hear of it.
        /// </summary>
        internal override void PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        internal Bitmap Bitmap;

        public ImageView(Context context) : base(context)
        {
        }

        public virtual void SetImageBitmap(Bitmap bm) => Bitmap = bm;

        public virtual void SetMaxHeight(int maxHeight)
        {
        }

        public virtual void SetAdjustViewBounds(bool adjustViewBounds)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            /// <summary>
            /// The weight is dropped here. Android keeps it in the params' Weight field, and
            /// LinearLayout shares out spare space by it.
            /// </summary>
            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
            }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }
    }

    public class DatePicker : FrameLayout
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);
        private DateTime date = DateTime.Today;

        public DatePicker(Context context) : base(context)
        {
        }

        /// <summary>
        /// Milliseconds since 1970-01-01, as Android's; the picked date is kept between MinDate and MaxDate.
        /// </summary>
        public virtual long MinDate { get; set; } = (long)(new DateTime(1900, 1, 1) - Epoch).TotalMilliseconds;

        public virtual long MaxDate { get; set; } = (long)(new DateTime(2100, 12, 31) - Epoch).TotalMilliseconds;

        public DateTime DateTime
        {
            get
            {
                var min = Epoch.AddMilliseconds(MinDate).Date;
                var max = Epoch.AddMilliseconds(MaxDate).Date;
                return date < min ? min : date > max ? max : date;
            }
            set => date = value.Date;
        }
    }

    public class SeekBar : View
    {
        private int progress;

        public SeekBar(Context context) : base(context)
        {
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// Lowering Max here leaves Progress as it is. Android cuts the progress down to the new
        /// maximum.
        /// </summary>
        public virtual int Max { get; set; } = 100;

        /// <summary>
        /// Kept between 0 and Max; a change is heard as not made by the user.
        /// </summary>
        public virtual int Progress
        {
            get => progress;
            set => Move(value, false);
        }

        /// <summary>
        /// The user drags the thumb to that position.
        /// </summary>
        internal void Drag(int position) => Move(position, true);

        private void Move(int position, bool fromUser)
        {
            position = Math.Max(0, Math.Min(Max, position));
            if (position != progress)
            {
                progress = position;
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, position, fromUser));
            }
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; }

            public int Progress { get; }

            public bool FromUser { get; }
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        private List<View> rows;

        protected AdapterView(Context context) : base(context)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        internal abstract IAdapter RawAdapter { get; }

        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter.GetItem(position);

        /// <summary>
        /// The row views, asked of the adapter when first shown after the adapter was set or reported a change.
        /// </summary>
        internal List<View> Rows => rows ??= BuildRows();

        /// <summary>
        /// Every row is requested with a null convertView, so adapters never get a recycled row to
        /// reuse, as they may on Android.
        /// </summary>
        internal virtual List<View> BuildRows() =>
            Enumerable.Range(0, RawAdapter?.Count ?? 0).Select(i => RawAdapter.GetView(i, null, this)).ToList();

        internal virtual void DataChanged() => rows = null;

        /// <summary>
        /// What a tap on row POSITION does.
        /// </summary>
        internal virtual void Pick(int position) => ItemClick?.Invoke(this, new ItemClickEventArgs(position));

        internal void RaiseItemSelected(int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(position));

        protected void Watch(object oldAdapter, object newAdapter)
        {
            if (oldAdapter is IObservedAdapter old)
            {
                old.Changed -= DataChanged;
            }

            if (newAdapter is IObservedAdapter added)
            {
                added.Changed += DataChanged;
            }

            DataChanged();
        }

        public class ItemClickEventArgs : EventArgs
        {
            internal ItemClickEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            internal ItemSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }

    public class ListView : AdapterView
    {
        private IListAdapter adapter;

        public ListView(Context context) : base(context)
        {
        }

        public virtual IListAdapter Adapter
        {
            get => adapter;
            set
            {
                Watch(adapter, value);
                adapter = value;
            }
        }

        public virtual int DividerHeight { get; set; }

        internal override IAdapter RawAdapter => adapter;
    }

    /// <summary>
    /// Shows each group, and the children of expanded groups; a tap on a group row without its own click
    /// listener expands or collapses it.
    /// </summary>
    public class ExpandableListView : ListView
    {
        private readonly HashSet<int> expanded = new HashSet<int>();
        private readonly List<(int Group, int Child)> positions = new List<(int, int)>();
        private IExpandableListAdapter expandableAdapter;

        public ExpandableListView(Context context) : base(context)
        {
        }

        public void SetAdapter(IExpandableListAdapter adapter)
        {
            Watch(expandableAdapter, adapter);
            expandableAdapter = adapter;
            expanded.Clear();
        }

        public bool ExpandGroup(int groupPos)
        {
            DataChanged();
            return expanded.Add(groupPos);
        }

        internal override List<View> BuildRows()
        {
            positions.Clear();
            var rows = new List<View>();
            for (var group = 0; group < (expandableAdapter?.GroupCount ?? 0); group++)
            {
                var isExpanded = expanded.Contains(group);
                positions.Add((group, -1));
                rows.Add(expandableAdapter.GetGroupView(group, isExpanded, null, this));
                var count = isExpanded ? expandableAdapter.GetChildrenCount(group) : 0;
                for (var child = 0; child < count; child++)
                {
                    positions.Add((group, child));
                    rows.Add(expandableAdapter.GetChildView(group, child, child == count - 1, null, this));
                }
            }

            return rows;
        }

        internal override void Pick(int position)
        {
            var row = Rows[position];
            var (group, child) = positions[position];
            // A group row's own click listener decides whether it is clicked or toggled, and a
            // child row is clicked as a view. Android instead asks the list's GroupClick handler
            // before toggling and raises its ChildClick event for child rows.
            if (row.HasClickListener || child != -1)
            {
                row.PerformClick();
            }
            else if (!expanded.Remove(group))
            {
                ExpandGroup(group);
            }
            else
            {
                DataChanged();
            }
        }
    }

    /// <summary>
    /// Selects the first item once an adapter with items is set, and reports every change of selection.
    /// </summary>
    public class Spinner : AdapterView
    {
        private ISpinnerAdapter adapter;

        public Spinner(Context context) : base(context)
        {
        }

        public virtual ISpinnerAdapter Adapter
        {
            get => adapter;
            set
            {
                Watch(adapter, value);
                adapter = value;
                SelectedItemPosition = -1;
                AndroidHost.Post(() =>
                {
                    if (SelectedItemPosition == -1 && adapter?.Count > 0)
                    {
                        Pick(0);
                    }
                });
            }
        }

        internal int SelectedItemPosition { get; private set; } = -1;

        internal override IAdapter RawAdapter => adapter;

        /// <summary>
        /// ItemClick is never raised for a spinner here. Android throws as soon as an item click
        /// listener is set on one.
        /// </summary>
        internal override void Pick(int position)
        {
            if (position != SelectedItemPosition)
            {
                SelectedItemPosition = position;
                RaiseItemSelected(position);
            }
        }
    }

    public interface IAdapter
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    public interface IExpandableListAdapter
    {
        int GroupCount { get; }

        int GetChildrenCount(int groupPosition);

        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);

        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
    }

    /// <summary>
    /// An adapter whose NotifyDataSetChanged reaches the views showing it.
    /// </summary>
    internal interface IObservedAdapter
    {
        event Action Changed;
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter, IObservedAdapter
    {
        private event Action Changed;

        event Action IObservedAdapter.Changed
        {
            add => Changed += value;
            remove => Changed -= value;
        }

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
    }

    /// <summary>
    /// Shows each item's ToString() in the item layout, whose root must be a TextView.
    /// </summary>
    public class ArrayAdapter : BaseAdapter
    {
        private readonly Context context;
        private readonly int resource;
        private readonly IList objects;

        public ArrayAdapter(Context context, int textViewResourceId, IList objects)
        {
            this.context = context;
            resource = textViewResourceId;
            this.objects = objects;
        }

        public override int Count => objects.Count;

        public override Java.Lang.Object GetItem(int position) => new Java.Lang.Wrapper(objects[position]);

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // An item layout whose root is not a TextView fails here with InvalidCastException,
            // where Android's ArrayAdapter throws IllegalStateException.
            var view = (TextView)(convertView ?? new LayoutInflater(context).Inflate(resource, parent, false));
            view.Text = objects[position]?.ToString();
            return view;
        }

        /// <summary>
        /// The device lists a spinner's items with the item layout.
        /// </summary>
        public virtual void SetDropDownViewResource(int resource)
        {
        }
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter, IObservedAdapter
    {
        private event Action Changed;

        event Action IObservedAdapter.Changed
        {
            add => Changed += value;
            remove => Changed -= value;
        }

        public abstract int GroupCount { get; }

        public abstract bool HasStableIds { get; }

        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);

        public abstract long GetChildId(int groupPosition, int childPosition);

        public abstract int GetChildrenCount(int groupPosition);

        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);

        public abstract Java.Lang.Object GetGroup(int groupPosition);

        public abstract long GetGroupId(int groupPosition);

        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);

        public abstract bool IsChildSelectable(int groupPosition, int childPosition);

        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public static class Html
    {
        /// <summary>
        /// The text of the HTML, with tags dropped and entities decoded (styling is not drawn here).
        /// </summary>
        public static ISpanned FromHtml(string source) => new Spanned(WebUtility.HtmlDecode(Regex.Replace(source, "<[^>]*>", "")));

        /// <summary>
        /// The text keeps no spans. Because every tag is removed, &lt;br&gt; and &lt;p&gt; give no
        /// line breaks, where Android's FromHtml turns them into newlines.
        /// </summary>
        private sealed class Spanned : Java.Lang.Object, ISpanned
        {
            private readonly string text;

            public Spanned(string text)
            {
                this.text = text;
            }

            public override string ToString() => text;
        }
    }

    public interface IInputFilter
    {
    }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max)
        {
            Max = max;
        }

        internal int Max { get; }
    }

    [Flags]
    public enum InputTypes
    {
        ClassNumber = 2,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192
    }

    public class TextChangedEventArgs : EventArgs
    {
        internal TextChangedEventArgs()
        {
        }
    }
}
