// Stands in for Android.Views: a view tree that keeps state and fires listeners when the host taps it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;

namespace Android.OS { public interface IBinder : Android.Runtime.IJavaObject { } }

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum LayoutDirection { Ltr = 0, Rtl = 1, Inherit = 2, Locale = 3 }
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }
    [Flags] public enum GravityFlags { NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17, Start = 8388611, End = 8388613 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
    [Flags] public enum WindowManagerFlags { NotFocusable = 8, KeepScreenOn = 128, AltFocusableIm = 131072 }

    public interface IViewParent : Android.Runtime.IJavaObject { IViewParent Parent { get; } }
    public interface IMenu : Android.Runtime.IJavaObject { }
    public interface IMenuItem : Android.Runtime.IJavaObject { }
    public interface IWindowManager : Android.Runtime.IJavaObject { Display DefaultDisplay { get; } }

    sealed class WindowToken : Java.Lang.Object, IBinder { }

    public class View : Java.Lang.Object
    {
        public interface IOnClickListener : Android.Runtime.IJavaObject { void OnClick(View v); }
        public interface IOnLongClickListener : Android.Runtime.IJavaObject { bool OnLongClick(View v); }
        public interface IOnTouchListener : Android.Runtime.IJavaObject { bool OnTouch(View v, MotionEvent e); }
        public interface IOnFocusChangeListener : Android.Runtime.IJavaObject { void OnFocusChange(View v, bool hasFocus); }
        public interface IOnLayoutChangeListener : Android.Runtime.IJavaObject { void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom); }
        public interface IOnAttachStateChangeListener : Android.Runtime.IJavaObject { void OnViewAttachedToWindow(View attachedView); void OnViewDetachedFromWindow(View detachedView); }
        public static class MeasureSpec { public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff; internal static int Exactly(int size) => Math.Max(0, size) & 0x3fffffff | 0x40000000; }

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { ApplyAttributes(attrs); }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { Context = Android.App.Application.Context; }

        /// <summary>
        /// Only id, visibility, enabled and background are read here; Android's View applies many
        /// more attributes, such as padding, alpha and focusability.
        /// </summary>
        void ApplyAttributes(IAttributeSet attrs)
        {
            if (attrs == null) return;
            var id = attrs.GetAttributeValue("id");
            if (id != null) Id = ResourceTable.Reference(id);
            switch (attrs.GetAttributeValue("visibility"))
            {
                case "invisible": Visibility = ViewStates.Invisible; break;
                case "gone": Visibility = ViewStates.Gone; break;
            }
            if (attrs.GetAttributeValue("enabled") == "false") Enabled = false;
            var bg = attrs.GetAttributeValue("background");
            if (bg != null) Background = Drawable.FromValue(bg);
        }

        public Context Context { get; }
        public Android.Content.Res.Resources Resources => Context?.Resources ?? Android.Content.Res.Resources.App;
        public int Id { get; set; }
        public virtual ViewStates Visibility { get; set; }
        bool enabled = true, clickable;
        public virtual bool Enabled { get => enabled; set => enabled = value; }
        public virtual bool Clickable { get => clickable; set => clickable = value; }
        public bool Activated { get; set; }
        public float Alpha { get; set; } = 1f;
        public float ScaleX { get; set; } = 1f;
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public bool SaveEnabled { get; set; } = true;
        public bool HorizontalScrollBarEnabled { get; set; }
        public bool VerticalScrollBarEnabled { get; set; }
        public LayoutDirection LayoutDirection { get; set; }
        public virtual TextAlignment TextAlignment { get; set; }
        public Drawable Background { get; set; }
        public Java.Lang.Object Tag { get; set; }
        readonly Dictionary<int, Java.Lang.Object> tags = new Dictionary<int, Java.Lang.Object>();
        public void SetTag(int key, Java.Lang.Object tag) => tags[key] = tag;
        public Java.Lang.Object GetTag(int key) => tags.TryGetValue(key, out var t) ? t : null;
        public IViewParent Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IBinder WindowToken => IsAttachedToWindow ? windowToken : null;
        static readonly WindowToken windowToken = new WindowToken();
        public bool IsAttachedToWindow { get; private set; }
        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();

        // Geometry: sizes come from the layout params (match_parent takes the parent's, wrap_content a nominal height).
        float x, y;
        public float GetX() => x;
        public void SetX(float value) => x = value;
        public float GetY() => y;
        public void SetY(float value) => y = value;
        public int Width => Size(LayoutParameters?.Width ?? -1, true);
        public int Height => Size(LayoutParameters?.Height ?? -2, false);
        int Size(int spec, bool horizontal)
        {
            if (spec >= 0) return spec;
            if (spec == ViewGroup.LayoutParams.WrapContent && !horizontal) return (int)(48 * DisplayMetrics.Screen.Density);
            if (Parent is View p) return horizontal ? p.Width : p.Height;
            return horizontal ? DisplayMetrics.Screen.WidthPixels : DisplayMetrics.Screen.HeightPixels;
        }
        public int MeasuredWidth => Width;
        public int MeasuredHeight => Height;
        public int Left => (int)x;
        public int Top => (int)y;
        public int Right => Left + Width;
        public int Bottom => Top + Height;

        /// <summary>
        /// These calls and SetPadding do nothing, because Width and Height come from the layout
        /// params alone; Android counts minimum size and padding when measuring.
        /// </summary>
        public void SetMinimumHeight(int h) { }
        public void SetMinimumWidth(int w) { }
        public void SetPadding(int left, int top, int right, int bottom) { }
        /// <summary>
        /// This uses only the view's own offset, not its parents' offsets, and the screen location
        /// equals the window location; Android adds the positions of all ancestors, and of the
        /// window for the screen.
        /// </summary>
        public void GetLocationInWindow(int[] location) { location[0] = (int)(x + TranslationX); location[1] = (int)(y + TranslationY); }
        public void GetLocationOnScreen(int[] location) => GetLocationInWindow(location);
        public bool GetGlobalVisibleRect(Rect r) { r.Set(Left, Top, Right, Bottom); return IsShown; }
        /// <summary>
        /// This is always the whole screen, and a shown keyboard does not shrink it; on Android the
        /// frame leaves out the system bars and the soft keyboard.
        /// </summary>
        public void GetWindowVisibleDisplayFrame(Rect r) => r.Set(0, 0, DisplayMetrics.Screen.WidthPixels, DisplayMetrics.Screen.HeightPixels);
        public void SetScrollContainer(bool isScrollContainer) { }
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        /// <summary>
        /// This is never called here, and PostInvalidate does nothing; on Android, invalidating a
        /// view leads to OnDraw on a later frame.
        /// </summary>
        protected virtual void OnDraw(Canvas canvas) { }
        public void PostInvalidate() { }
        public void RequestLayout() { Post(Measure); Post(FireLayoutChange); }
        // The layout pass after attaching: measure with the exact size, and the first size change.
        bool sized;
        void Measure()
        {
            if (!IsAttachedToWindow) return;
            OnMeasure(MeasureSpec.Exactly(Width), MeasureSpec.Exactly(Height));
            // OnSizeChanged is sent only once, with an old size of 0 x 0, so later changes in size
            // are never reported; Android calls it whenever the size changes.
            if (!sized) { sized = true; OnSizeChanged(Width, Height, 0, 0); }
        }
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => Background = Drawable.FromResource(resid);
        /// <summary>
        /// The action runs on the main looper even if the view is not attached; Android holds posts
        /// from an unattached view until it is attached.
        /// </summary>
        public bool Post(Action action) { Looper.MainLooper.Enqueue(action, 0); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Looper.MainLooper.Enqueue(action, delayMillis); return true; }
        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public bool IsShown { get { for (View v = this; v != null; v = v.Parent as View) if (v.Visibility != ViewStates.Visible) return false; return IsAttachedToWindow; } }

        // Focus: one focused view per window root.
        public bool HasFocus => IsFocused;
        internal bool IsFocused { get; private set; }
        public IOnFocusChangeListener OnFocusChangeListener { get; set; }
        /// <summary>
        /// This always succeeds; Android returns false and leaves focus as it is when the view is
        /// not focusable or not visible.
        /// </summary>
        public bool RequestFocus()
        {
            if (IsFocused) return true;
            var root = Root;
            var old = root.FindFocus();
            if (old != null) old.SetFocused(false);
            SetFocused(true);
            return true;
        }
        public void ClearFocus() { if (IsFocused) SetFocused(false); }
        void SetFocused(bool f) { IsFocused = f; OnFocusChangeListener?.OnFocusChange(this, f); }
        internal View FindFocus() { if (IsFocused) return this; if (this is ViewGroup g) foreach (var c in g.Children) { var f = c.FindFocus(); if (f != null) return f; } return null; }
        internal View Root { get { View v = this; while (v.Parent is View p) v = p; return v; } }

        // Listeners.
        EventHandler click;
        IOnClickListener clickListener;
        IOnTouchListener touchListener;
        IOnLongClickListener longClickListener;
        readonly List<IOnLayoutChangeListener> layoutListeners = new List<IOnLayoutChangeListener>();
        readonly List<IOnAttachStateChangeListener> attachListeners = new List<IOnAttachStateChangeListener>();
        // As on Android, a click listener makes the view clickable; a later Clickable = false stops the taps.
        public event EventHandler Click { add { click += value; clickable = true; } remove => click -= value; }
        public void SetOnClickListener(IOnClickListener l) { clickListener = l; clickable = true; }
        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;
        public void SetOnLongClickListener(IOnLongClickListener l) => longClickListener = l;
        public void AddOnLayoutChangeListener(IOnLayoutChangeListener l) { layoutListeners.Add(l); Post(FireLayoutChange); }
        public void RemoveOnLayoutChangeListener(IOnLayoutChangeListener l) => layoutListeners.Remove(l);
        public void AddOnAttachStateChangeListener(IOnAttachStateChangeListener l) => attachListeners.Add(l);
        /// <summary>
        /// The old bounds passed here equal the new ones; Android passes the bounds the view had
        /// before the layout.
        /// </summary>
        void FireLayoutChange() { foreach (var l in layoutListeners.ToArray()) l.OnLayoutChange(this, Left, Top, Right, Bottom, Left, Top, Right, Bottom); }

        public virtual bool PerformClick()
        {
            // A disabled view refuses the click here, while Android's performClick calls the
            // listener whether or not the view is enabled.
            if (!Enabled) return false;
            bool handled = clickListener != null || click != null;
            clickListener?.OnClick(this);
            click?.Invoke(this, EventArgs.Empty);
            return handled;
        }

        // What a finger does: touch listener first (Down, Up); if it does not consume, a click on the innermost view that takes it.
        internal virtual bool HandlesTap => touchListener != null || clickable;
        internal bool DispatchTouch(MotionEvent e) => touchListener != null && Enabled && touchListener.OnTouch(this, e);
        internal bool DispatchTap()
        {
            if (touchListener != null && Enabled)
            {
                bool down = touchListener.OnTouch(this, new MotionEvent(MotionEventActions.Down, x + 1, y + 1));
                bool up = touchListener.OnTouch(this, new MotionEvent(MotionEventActions.Up, x + 1, y + 1));
                if (down || up) return true;
            }
            return PerformClick();
        }

        internal void DispatchAttached(bool attached)
        {
            if (IsAttachedToWindow == attached) return;
            IsAttachedToWindow = attached;
            if (attached) OnAttachedToWindow(); else OnDetachedFromWindow();
            foreach (var l in attachListeners.ToArray()) { if (attached) l.OnViewAttachedToWindow(this); else l.OnViewDetachedFromWindow(this); }
            if (this is ViewGroup g) foreach (var c in g.Children.ToArray()) c.DispatchAttached(attached);
            if (attached) { Post(Measure); ViewTreeObserver.Schedule(); if (layoutListeners.Count > 0) Post(FireLayoutChange); }
        }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }

        public View FindViewById(int id) => FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);
        internal virtual View FindViewTraversal(int id) => Id == id && id != 0 ? this : null;
        // The line the host prints for this view ("" if it shows no text).
        internal virtual string HostText => null;
        internal virtual string HostState => Enabled ? "" : "disabled";
        internal static string Join(string a, string b) => string.IsNullOrEmpty(a) ? b : string.IsNullOrEmpty(b) ? a : a + ", " + b;
        internal virtual string HostKind => GetType().Name;
    }

    public class ViewGroup : View, IViewParent
    {
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public int MarginStart { get; set; }
            public int MarginEnd { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }

        internal readonly List<View> Children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected ViewGroup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        IViewParent IViewParent.Parent => Parent;
        public Android.Animation.LayoutTransition LayoutTransition { get; set; }
        public int ChildCount => Children.Count;
        public View GetChildAt(int index) => index >= 0 && index < Children.Count ? Children[index] : null;
        public int IndexOfChild(View child) => Children.IndexOf(child);
        // The layout params a child of this group gets when it has none of its own kind.
        protected internal virtual LayoutParams GenerateLayoutParams(int width, int height) => new MarginLayoutParams(width, height);
        public virtual void AddView(View child) => AddView(child, -1, child.LayoutParameters);
        public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters);
        public virtual void AddView(View child, LayoutParams lp) => AddView(child, -1, lp);
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, GenerateLayoutParams(width, height));
        public virtual void AddView(View child, int index, LayoutParams lp)
        {
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = lp ?? GenerateLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            child.Parent = this;
            if (index < 0 || index > Children.Count) Children.Add(child); else Children.Insert(index, child);
            if (IsAttachedToWindow) child.DispatchAttached(true);
        }
        public virtual void RemoveView(View child)
        {
            if (!Children.Remove(child)) return;
            child.Parent = null;
            child.DispatchAttached(false);
        }
        public virtual void RemoveAllViews() { foreach (var c in Children.ToArray()) RemoveView(c); }
        internal override View FindViewTraversal(int id)
        {
            if (Id == id && id != 0) return this;
            foreach (var c in Children) { var f = c.FindViewTraversal(id); if (f != null) return f; }
            return null;
        }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        public interface IOnGlobalLayoutListener : Android.Runtime.IJavaObject { void OnGlobalLayout(); }
        readonly List<IOnGlobalLayoutListener> listeners = new List<IOnGlobalLayoutListener>();
        bool scheduled;
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener l) { listeners.Add(l); Schedule(); }
        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener l) => listeners.Remove(l);
        // A layout pass happens after the current message: listeners hear of it once.
        internal void Schedule()
        {
            if (scheduled || listeners.Count == 0) return;
            scheduled = true;
            Looper.MainLooper.Enqueue(() => { scheduled = false; foreach (var l in listeners.ToArray()) l.OnGlobalLayout(); }, 0);
        }
    }

    public sealed class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        internal ViewPropertyAnimator(View view) { this.view = view; }
        // Values are applied at once: nothing is drawn, the end state is what the screen keeps.
        public ViewPropertyAnimator Alpha(float value) { view.Alpha = value; return this; }
        public ViewPropertyAnimator TranslationX(float value) { view.TranslationX = value; return this; }
        public ViewPropertyAnimator TranslationXBy(float value) { view.TranslationX += value; return this; }
        public ViewPropertyAnimator TranslationY(float value) { view.TranslationY = value; return this; }
        public ViewPropertyAnimator SetDuration(long duration) => this;
        public ViewPropertyAnimator SetStartDelay(long delay) => this;
        public void Start() { }
        public void Cancel() { }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        LayoutInflater(Context context) { Context = context; }
        public Context Context { get; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public static LayoutInflater FromContext(Context context) => From(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => ResourceTable.Inflate(Context, resource, root, attachToRoot);
    }

    public class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;
        internal MotionEvent(MotionEventActions action, float x, float y) { Action = action; this.x = x; this.y = y; }
        public MotionEventActions Action { get; }
        /// <summary>
        /// The coordinates are the ones given at creation, and GetX equals RawX; on Android, GetX
        /// is relative to the view and RawX to the screen.
        /// </summary>
        public float GetX() => x;
        public float GetY() => y;
        public float RawX => x;
        public float RawY => y;
    }

    public class GestureDetector : Java.Lang.Object
    {
        public interface IOnGestureListener : Android.Runtime.IJavaObject { }
        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
        }
        readonly SimpleOnGestureListener listener;
        bool down;
        public GestureDetector(Context context, SimpleOnGestureListener listener) { this.listener = listener; }
        /// <summary>
        /// This stub claims every Down and reports the tap at once on Up; Android takes the Down
        /// result from the listener's OnDown and waits out the double-tap timeout before calling
        /// OnSingleTapConfirmed.
        /// </summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down) { down = true; return true; }
            if (e.Action == MotionEventActions.Up && down) { down = false; return listener.OnSingleTapConfirmed(e); }
            return false;
        }
    }

    public abstract class ActionMode : Java.Lang.Object
    {
        public interface ICallback : Android.Runtime.IJavaObject
        {
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }
    }

    public class Display : Java.Lang.Object
    {
        public void GetMetrics(DisplayMetrics outMetrics) => outMetrics.CopyFrom(DisplayMetrics.Screen);
        public void GetRealSize(Point outSize) { outSize.X = DisplayMetrics.Screen.WidthPixels; outSize.Y = DisplayMetrics.Screen.HeightPixels; }
    }

    sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManagerImpl Instance = new WindowManagerImpl();
        public Display DefaultDisplay { get; } = new Display();
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public new const int WrapContent = -2;
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerFlags Flags { get; set; }
        public GravityFlags Gravity { get; set; }
        public float DimAmount { get; set; }
        public void CopyFrom(WindowManagerLayoutParams o) { Width = o.Width; Height = o.Height; Flags = o.Flags; Gravity = o.Gravity; DimAmount = o.DimAmount; }
    }

    public class Window : Java.Lang.Object
    {
        internal Window(Context context) { DecorView = new Android.Widget.FrameLayout(context); }
        public View DecorView { get; }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
        public void SetBackgroundDrawable(Drawable drawable) => DecorView.Background = drawable;
        internal View Content => ((ViewGroup)DecorView).GetChildAt(0);
        internal void SetContent(View view)
        {
            var decor = (ViewGroup)DecorView;
            decor.RemoveAllViews();
            if (view == null) return;
            if (view.Parent is ViewGroup p) p.RemoveView(view);
            decor.AddView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    public enum ShowFlags { Implicit = 1, Forced = 2 }
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }

    // The soft keyboard: the host can read whether it is shown.
    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();
        internal bool KeyboardShown;
        /// <summary>
        /// The keyboard hides for any token, even null; Android hides it only when the token
        /// belongs to the window of the view that holds input.
        /// </summary>
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) { KeyboardShown = false; return true; }
        /// <summary>
        /// The keyboard shows whatever the view's focus; Android shows it only for the focused view
        /// that is the current input target.
        /// </summary>
        public bool ShowSoftInput(View view, ShowFlags flags) { KeyboardShown = true; return true; }
        public void ShowSoftInputFromInputMethod(Android.OS.IBinder token, ShowFlags flags) => KeyboardShown = true;
    }
}

namespace Android.Animation
{
    public enum LayoutTransitionType { ChangeAppearing = 0, ChangeDisappearing = 1, Appearing = 2, Disappearing = 3, Changing = 4 }
    public class LayoutTransition : Java.Lang.Object { public void DisableTransitionType(LayoutTransitionType transitionType) { } }
    public class ValueAnimator : Java.Lang.Object { public virtual void Start() { } }
    public class ObjectAnimator : ValueAnimator
    {
        // Sets the property to its end value: nothing is drawn.
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
        {
            // Only a writable float C# property is found, so names such as x or y, which this View
            // sets through the SetX and SetY methods, change nothing; Android calls the setter
            // method, and only as the animation runs, not on creation.
            var p = target?.GetType().GetProperty(char.ToUpperInvariant(propertyName[0]) + propertyName.Substring(1));
            if (p != null && p.PropertyType == typeof(float) && p.CanWrite && values.Length > 0) p.SetValue(target, values[values.Length - 1]);
            return new ObjectAnimator();
        }
    }
}
