// Stands in for Android.Views and Android.Views.InputMethods of Xamarin.Android's Mono.Android: views with
// their state and events, view groups, windows, key events and the layout inflater, which builds views from
// the app's Resources/layout files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.StandIn;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum SoftInput
    {
        AdjustPan = 32
    }

    public enum WindowFeatures
    {
        NoTitle = 1
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1
    }

    public enum Keycode
    {
        Enter = 66
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2
    }

    /// <summary>
    /// One touch event at a point in the view's own pixels.
    /// </summary>
    public sealed class MotionEvent : Java.Lang.Object
    {
        private readonly float x;
        private readonly float y;

        internal MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            this.x = x;
            this.y = y;
        }

        public MotionEventActions Action { get; }

        public float GetX() => x;

        public float GetY() => y;
    }

    public class KeyEvent : Java.Lang.Object
    {
        internal KeyEvent(KeyEventActions action)
        {
            Action = action;
        }

        public KeyEventActions Action { get; }
    }

    public class Display : Java.Lang.Object
    {
        /// <summary>
        /// An xhdpi screen.
        /// </summary>
        public void GetMetrics(DisplayMetrics outMetrics) => outMetrics.ScaledDensity = 2f;
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class Window : Java.Lang.Object
    {
        internal bool NoTitle;

        public bool RequestFeature(WindowFeatures featureId)
        {
            NoTitle |= featureId == WindowFeatures.NoTitle;
            return true;
        }

        /// <summary>
        /// Backgrounds are not drawn.
        /// </summary>
        public void SetBackgroundDrawable(Drawable drawable)
        {
        }
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
        }

        public View(Context context, IAttributeSet attrs)
        {
        }

        public event EventHandler Click;

        public event EventHandler<KeyEventArgs> KeyPress;

        private int id;

        /// <summary>
        /// The id's name in the layout (android:id="@+id/NAME"), for the device to show and find.
        /// </summary>
        internal string IdName;

        internal ViewGroup Parent;

        /// <summary>
        /// Set in code, the id also names the view for the device, as an id from the layout does.
        /// </summary>
        public virtual int Id
        {
            get => id;
            set
            {
                id = value;
                IdName = ResourceStore.Name("Id", value);
            }
        }

        public virtual Java.Lang.Object Tag { get; set; }

        public virtual ViewStates Visibility { get; set; }

        public virtual bool Enabled { get; set; } = true;

        public virtual bool Selected { get; set; }

        public virtual bool Clickable { get; set; }

        public virtual bool FocusableInTouchMode { get; set; }

        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, -2);

        public int MeasuredHeight { get; private set; }

        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        /// <summary>
        /// Each visible line of content counts 48 pixels.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => MeasuredHeight = Height();

        /// <summary>
        /// Nothing is laid out on this device.
        /// </summary>
        public virtual void RequestLayout()
        {
        }

        public bool RequestFocus() => Visibility == ViewStates.Visible && Enabled;

        /// <summary>
        /// The screen shows its colour.
        /// </summary>
        public Drawable Background { get; set; }

        public virtual void SetBackgroundDrawable(Drawable background) => Background = background;

        /// <summary>
        /// Handles a touch; true when the view takes it (and the gesture's next events).
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        internal void SetId(int value) => id = value;

        /// <summary>
        /// A finger drawn through the points: down at the first, moves, up at the last. A view that does not take
        /// the down gets nothing more.
        /// </summary>
        internal bool PerformStroke(IReadOnlyList<(float X, float Y)> points)
        {
            if (!OnTouchEvent(new MotionEvent(MotionEventActions.Down, points[0].X, points[0].Y)))
            {
                return false;
            }

            for (var i = 1; i < points.Count; i++)
            {
                OnTouchEvent(new MotionEvent(i < points.Count - 1 ? MotionEventActions.Move : MotionEventActions.Up, points[i].X, points[i].Y));
            }

            return true;
        }

        internal virtual View Find(int id) => Id == id && id != 0 ? this : null;

        internal virtual int Height() => Visibility == ViewStates.Gone ? 0 : 48;

        internal bool HasClickListener => Click != null;

        internal virtual void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

        internal bool PerformKey(KeyEventActions action, Keycode keyCode)
        {
            var args = new KeyEventArgs(false, keyCode, new KeyEvent(action));
            KeyPress?.Invoke(this, args);
            return args.Handled;
        }

        public class KeyEventArgs : EventArgs
        {
            internal KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }

            public Keycode KeyCode { get; }

            public KeyEvent Event { get; }
        }
    }

    public abstract class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        public virtual void AddView(View child)
        {
            if (child.Parent != null)
            {
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }

            child.Parent = this;
            Children.Add(child);
        }

        public virtual void RemoveAllViews()
        {
            Children.ForEach(c => c.Parent = null);
            Children.Clear();
        }

        internal override View Find(int id) => base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

        internal override int Height() => Visibility == ViewStates.Gone ? 0 : Children.Sum(c => c.Height());

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height)
            {
                Height = height;
            }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int RightMargin { get; set; }
        }
    }

    /// <summary>
    /// Builds views from Resources/layout/NAME.axml, NAME being the Resource.Layout constant with the given id.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context context;

        internal LayoutInflater(Context context)
        {
            this.context = context;
        }

        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Build(XDocument.Load(ResourceStore.LayoutPath(resource)).Root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }

            return view;
        }

        private View Build(XElement element)
        {
            var view = Create(element);
            var id = Attribute(element, "id");
            if (id != null)
            {
                view.IdName = id.Substring(id.IndexOf('/') + 1);
                view.SetId(ResourceStore.Id(view.IdName));
            }

            switch (Attribute(element, "visibility"))
            {
                case "invisible":
                    view.Visibility = ViewStates.Invisible;
                    break;
                case "gone":
                    view.Visibility = ViewStates.Gone;
                    break;
            }

            view.Enabled = Attribute(element, "enabled") != "false";
            if (Attribute(element, "background") is string background)
            {
                view.Background = ResourceStore.DrawableValue(background);
            }

            if (view is TextView textView)
            {
                textView.Text = Text(Attribute(element, "text"));
                textView.Hint = Text(Attribute(element, "hint"));
            }

            if (view is CompoundButton button)
            {
                button.Checked = Attribute(element, "checked") == "true";
            }

            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                {
                    group.AddView(Build(child));
                }
            }

            return view;
        }

        /// <summary>
        /// An Android widget by its simple name (Android.Widget, then Android.Views), or a view class by its full
        /// name, built with (Context, IAttributeSet) when it has that constructor, else with (Context).
        /// </summary>
        private View Create(XElement element)
        {
            var name = element.Name.LocalName;
            var type = name.Contains('.')
                ? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                : typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name);
            if (type == null || !typeof(View).IsAssignableFrom(type) || type.IsAbstract)
            {
                throw new InvalidOperationException($"Error inflating class {name}: no such view");
            }

            var withAttributes = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            try
            {
                return withAttributes != null
                    ? (View)withAttributes.Invoke(new object[] { context, new AttributeSet() })
                    : (View)Activator.CreateInstance(type, context);
            }
            catch (TargetInvocationException e)
            {
                throw new InvalidOperationException($"Error inflating class {name}", e.InnerException);
            }
        }

        private static string Attribute(XElement element, string name) => (string)element.Attribute(ResourceStore.AndroidNs + name);

        private static string Text(string value) =>
            value == null ? null
            : value.StartsWith("@string/") ? ResourceStore.ValueByName("String", value.Substring(8))
            : ResourceStore.Unescape(value);

        /// <summary>
        /// Handed to custom views' constructors; the inflater itself applies the attributes it knows.
        /// </summary>
        private sealed class AttributeSet : Java.Lang.Object, IAttributeSet
        {
        }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ShowFlags
    {
        Implicit = 1
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0
    }

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// The device has no on-screen keyboard; text comes in through the device's type command.
        /// </summary>
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
        }
    }
}
