// Stands in for Android.Views.View (+LongClickEventArgs), ViewGroup (+LayoutParams, MarginLayoutParams) and GravityFlags (Mono.Android):
// a tree of views with ids, looked up by id; no drawing.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 0x1,
        Left = 0x3,
        Right = 0x5,
        CenterVertical = 0x10,
        Top = 0x30,
        Bottom = 0x50,
        Center = 0x11,
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public int Id { get; set; } = -1;

        public ViewGroup Parent { get; internal set; }

        public bool Enabled { get; set; } = true;

        public bool Focusable { get; set; } = true;

        public bool FocusableInTouchMode { get; set; }

        public ViewStates Visibility { get; set; }

        public float TranslationZ { get; set; }

        public bool ScrollbarFadingEnabled { get; set; } = true;

        public Android.Graphics.Color BackgroundColor { get; private set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public bool LongClickable { get; set; }

        public event EventHandler Click;

        public event EventHandler<LongClickEventArgs> LongClick;

        public void SetBackgroundColor(Android.Graphics.Color color) => BackgroundColor = color;

        /// <summary>Raises Click when the view is enabled, as a tap does.</summary>
        public bool PerformClick()
        {
            // The Enabled check differs from Android, whose PerformClick calls the click listener
            // even on a disabled view.
            if (!Enabled || Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        /// <summary>Raises LongClick when the view is enabled and long-clickable, as a long press does; true when a listener handled it.</summary>
        public bool PerformLongClick()
        {
            if (!Enabled || !LongClickable || LongClick == null) return false;
            var e = new LongClickEventArgs(true);
            LongClick(this, e);
            return e.Handled;
        }

        public View FindViewById(int id) => FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => FindViewTraversal(id) as T;

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        /// <summary>
        /// Constructible here, while Android's ViewGroup is abstract.
        /// </summary>
        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => _children[index];

        /// <summary>
        /// A child that already has a parent is taken over silently here, while Android throws
        /// IllegalStateException until the child is removed from its parent.
        /// </summary>
        public virtual void AddView(View child)
        {
            child.Parent = this;
            _children.Add(child);
        }

        public void RemoveView(View child)
        {
            if (_children.Remove(child)) child.Parent = null;
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null) return found;
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }
        }
    }
}
