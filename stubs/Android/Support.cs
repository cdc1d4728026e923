// Stands in for the Android support libraries (Android.Support.*): RecyclerView asks its adapter for every item and binds it; layouts keep state.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        public class State : Java.Lang.Object { }
        public abstract class LayoutManager : Java.Lang.Object { internal RecyclerView Owner; }
        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentException("itemView may not be null"); }
            protected ViewHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public View ItemView { get; }
            internal int Position = -1;
            internal RecyclerView Owner;
            public int AdapterPosition => Owner == null ? -1 : Position;
            public int LayoutPosition => Position;
            public int ItemViewType { get; internal set; }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            protected Adapter() { }
            protected Adapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
            internal readonly List<RecyclerView> Observers = new List<RecyclerView>();
            public abstract int ItemCount { get; }
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public virtual int GetItemViewType(int position) => 0;
            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            void Each(Action<RecyclerView> a) { foreach (var r in Observers.ToArray()) { if (Looper.MainLooper.IsCurrent) a(r); else Looper.MainLooper.Enqueue(() => a(r), 0); } }
            public void NotifyDataSetChanged() => Each(r => r.Populate());
            public void NotifyItemChanged(int position) => Each(r => r.Rebind(position));
            public void NotifyItemInserted(int position) => Each(r => r.Populate());
            public void NotifyItemRemoved(int position) => Each(r => r.Populate());
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Each(r => r.Populate());
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Each(r => r.Populate());
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Each(r => { for (int i = 0; i < itemCount; i++) r.Rebind(positionStart + i); });
        }

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
        protected RecyclerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        Adapter adapter;
        LayoutManager layout;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        internal readonly List<ItemDecoration> Decorations = new List<ItemDecoration>();
        internal Helper.ItemTouchHelper TouchHelper;
        public bool HasFixedSize { get; set; }
        public virtual void SetAdapter(Adapter newAdapter)
        {
            adapter?.Observers.Remove(this);
            adapter = newAdapter;
            if (adapter != null) { adapter.Observers.Add(this); adapter.OnAttachedToRecyclerView(this); }
            Populate();
        }
        public Adapter GetAdapter() => adapter;
        public void SetLayoutManager(LayoutManager manager) { layout = manager; if (manager != null) manager.Owner = this; Populate(); }
        public LayoutManager GetLayoutManager() => layout;
        public void AddItemDecoration(ItemDecoration decor) => Decorations.Add(decor);
        /// <summary>
        /// Does nothing in this stub, while Android's RecyclerView jumps its layout to the given
        /// position.
        /// </summary>
        public void ScrollToPosition(int position) { }
        public void SmoothScrollToPosition(int position) { }
        /// <summary>
        /// Populate binds every item, so this stub finds a holder for any position below the item
        /// count. Android's RecyclerView gives null for positions it has not laid out.
        /// </summary>
        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < holders.Count ? holders[position] : null;
        public int GetChildAdapterPosition(View child) => holders.FindIndex(h => h.ItemView == child);
        internal ViewHolder HolderOf(View child) => holders.Find(h => h.ItemView == child);

        // Every item gets a holder of its view type, is bound, and its view is a child (nothing is recycled).
        internal void Populate()
        {
            foreach (var h in holders) h.Owner = null;
            holders.Clear();
            SwipedRow = null; Underlay.Clear();
            RemoveAllViews();
            if (adapter == null || layout == null) return;
            int n = adapter.ItemCount;
            for (int i = 0; i < n; i++)
            {
                int type = adapter.GetItemViewType(i);
                var h = adapter.OnCreateViewHolder(this, type);
                h.ItemViewType = type; h.Position = i; h.Owner = this;
                holders.Add(h);
                if (h.ItemView.Parent is ViewGroup p) p.RemoveView(h.ItemView);
                AddView(h.ItemView);
                adapter.OnBindViewHolder(h, i);
            }
        }
        internal void Rebind(int position)
        {
            if (adapter == null || position < 0 || position >= holders.Count || holders.Count != adapter.ItemCount) { Populate(); return; }
            if (adapter.GetItemViewType(position) != holders[position].ItemViewType) { Populate(); return; }
            if (SwipedRow == holders[position].ItemView) { SwipedRow = null; Underlay.Clear(); }
            adapter.OnBindViewHolder(holders[position], position);
        }
        internal int Count => holders.Count;
        // Android's layout pass: rows that no longer match the adapter's ItemCount are built again. True if it did.
        internal bool LayOut() { if (adapter == null || layout == null || holders.Count == adapter.ItemCount) return false; Populate(); return true; }
        // A row swiped open by the item touch helper and what its callback drew under it.
        internal View SwipedRow;
        internal List<(RectF rect, Color color, string text)> Underlay = new List<(RectF, Color, string)>();
        internal void Swipe(View row, bool left)
        {
            var holder = HolderOf(row);
            var cb = TouchHelper.TheCallback;
            var canvas = new Canvas(null);
            cb.OnSelectedChanged(holder, Helper.ItemTouchHelper.ActionStateSwipe);
            cb.OnChildDraw(canvas, this, holder, left ? -row.Width : row.Width, 0, Helper.ItemTouchHelper.ActionStateSwipe, true);
            // A row dragged no further than the callback's threshold (a fraction of the list's width) slides back.
            if (row.Width <= cb.GetSwipeThreshold(holder) * Width) { cb.OnSelectedChanged(null, Helper.ItemTouchHelper.ActionStateIdle); return; }
            cb.OnSwiped(holder, left ? Helper.ItemTouchHelper.Left : Helper.ItemTouchHelper.Right);
            cb.OnSelectedChanged(null, Helper.ItemTouchHelper.ActionStateIdle);
            if (HolderOf(row) != null) { SwipedRow = row; Underlay = canvas.Drawn; }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;
        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }
        int Last => (Owner?.Count ?? 0) - 1;
        // Every row counts as on screen.
        public int FindFirstVisibleItemPosition() => Last >= 0 ? 0 : -1;
        public int FindFirstCompletelyVisibleItemPosition() => FindFirstVisibleItemPosition();
        public int FindLastVisibleItemPosition() => Last;
        public int FindLastCompletelyVisibleItemPosition() => Last;
        public void ScrollToPosition(int position) { }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public abstract class SpanSizeLookup : Java.Lang.Object { public abstract int GetSpanSize(int position); }
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public int SpanCount { get; set; }
        public SpanSizeLookup Lookup { get; private set; }
        public void SetSpanSizeLookup(SpanSizeLookup lookup) => Lookup = lookup;
    }

    /// <summary>
    /// Draws nothing and inherits the empty GetItemOffsets, whereas Android's DividerItemDecoration
    /// paints a divider between rows and sets an offset the size of that divider.
    /// </summary>
    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public DividerItemDecoration(Context context, int orientation) { Orientation = orientation; }
        public int Orientation { get; }
    }

    public class PagerSnapHelper : Java.Lang.Object
    {
        /// <summary>
        /// Empty in this stub. Android's PagerSnapHelper makes the list settle with one item
        /// centred after each fling.
        /// </summary>
        public void AttachToRecyclerView(RecyclerView recyclerView) { }
    }

    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Android.Support.V7.Widget.Helper
{
    public class ItemTouchHelper : Java.Lang.Object
    {
        public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32;
        public const int ActionStateIdle = 0, ActionStateSwipe = 1, ActionStateDrag = 2;
        public abstract class Callback : Java.Lang.Object
        {
            /// <summary>
            /// Android also copies swipeFlags | dragFlags into the lowest byte as the idle-state
            /// flags, and this stub leaves that byte out. For swipe Left (4) and no drag, Android
            /// gives 0x404 and this stub gives 0x400.
            /// </summary>
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => swipeFlags << 8 | dragFlags << 16;
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            public virtual float GetSwipeEscapeVelocity(float defaultValue) => defaultValue;
            public virtual float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder) => 0.5f;
            public virtual float GetSwipeVelocityThreshold(float defaultValue) => defaultValue;
            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState) { }
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
        }
        public abstract class SimpleCallback : Callback
        {
            readonly int dragDirs, swipeDirs;
            protected SimpleCallback(int dragDirs, int swipeDirs) { this.dragDirs = dragDirs; this.swipeDirs = swipeDirs; }
            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => MakeMovementFlags(dragDirs, swipeDirs);
        }
        internal readonly Callback TheCallback;
        public ItemTouchHelper(Callback callback) { TheCallback = callback; }
        public void AttachToRecyclerView(RecyclerView recyclerView) { if (recyclerView != null) recyclerView.TouchHelper = this; }
    }
}

namespace Android.Support.Constraints
{
    public class ConstraintLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams { public LayoutParams(int width, int height) : base(width, height) { } public string DimensionRatio { get; set; } }
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height) => new LayoutParams(width, height);
    }
}

namespace Android.Support.Design.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public abstract class Behavior : Java.Lang.Object { }
        public new class LayoutParams : MarginLayoutParams { public LayoutParams(int width, int height) : base(width, height) { } public Behavior Behavior { get; set; } }
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height) => new LayoutParams(width, height);
    }
    public class AppBarLayout : LinearLayout
    {
        public class ScrollingViewBehavior : CoordinatorLayout.Behavior { public ScrollingViewBehavior() { } }
        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Android.Support.Transitions
{
    public class Transition : Java.Lang.Object
    {
        public readonly List<View> Targets = new List<View>();
        public Transition AddTarget(View target) { Targets.Add(target); return this; }
        /// <summary>
        /// Ignores its argument and returns this, while Android's Transition stores the duration in
        /// milliseconds for its animation.
        /// </summary>
        public Transition SetDuration(long duration) => this;
    }
    public class Fade : Transition { public Fade() { } }
    /// <summary>
    /// Empty, so no change is animated in this stub. Android's TransitionManager animates the
    /// changes made to sceneRoot's views over the next frame.
    /// </summary>
    public static class TransitionManager { public static void BeginDelayedTransition(ViewGroup sceneRoot, Transition transition) { } }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
    }
    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// Builds the URI from the authority and the bare file name. Android's FileProvider instead
        /// maps the file's path through the roots declared in the provider's paths resource, and
        /// throws IllegalArgumentException when no root contains the file.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) => Android.Net.Uri.Parse("content://" + authority + "/" + System.IO.Path.GetFileName(file.AbsolutePath));
    }
}

namespace Android.Support.V4.Widget
{
    public static class CompoundButtonCompat
    {
        public static void SetButtonTintList(CompoundButton button, Android.Content.Res.ColorStateList tint) => button.ButtonTintList = tint;
    }
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
    public class SwipeRefreshLayout : ViewGroup
    {
        public interface IOnRefreshListener : Android.Runtime.IJavaObject { void OnRefresh(); }
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Refreshing { get; set; }
        internal IOnRefreshListener Listener;
        public void SetOnRefreshListener(IOnRefreshListener listener) => Listener = listener;
        internal override string HostState => Join(base.HostState, Refreshing ? "refreshing" : null);
    }
}

// Namespaces the app imports without using anything from them.
namespace Android.Support.V4.App { public sealed class ActivityCompat : Java.Lang.Object { } }
namespace Android.Support.V4.Content.Res { public sealed class ResourcesCompat : Java.Lang.Object { } }
namespace Android.Support.V4.Graphics.Drawable { public sealed class DrawableCompat : Java.Lang.Object { } }
namespace Android.Support.V4.Util.Print { public sealed class PrintHelper : Java.Lang.Object { } }
namespace Android.Support.V4.View { public sealed class ViewCompat : Java.Lang.Object { } }
namespace Android.Support.V7.App { public sealed class AppCompatDelegate : Java.Lang.Object { } }
namespace Android.Media { public sealed class MediaScannerConnection : Java.Lang.Object { } }
namespace Android.Provider { public sealed class MediaStore : Java.Lang.Object { } }
namespace Android.Telephony { public sealed class TelephonyManager : Java.Lang.Object { } }
namespace Xamarin.Android.Net { public sealed class AndroidClientHandler : System.Net.Http.HttpClientHandler { } }
