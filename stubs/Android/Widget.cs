// Stands in for Android.Widget: text, buttons, images, layouts, lists with adapters, popups and toasts, keeping their state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    /// <summary>
    /// Keeps widget state in memory rather than drawing it. Setting text runs the text watchers and
    /// text events. Checking a compound button updates its RadioGroup. Adapter views rebuild their
    /// child rows when the adapter reports a change. Autocomplete fields, spinners and popups show
    /// their lists as host windows through AndroidHost.
    /// </summary>
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ToastLength { Short = 0, Long = 1 }
    public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15, AlignParentStart = 20, AlignParentEnd = 21 }

    public class TextView : View
    {
        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId) { Handled = handled; ActionId = actionId; }
            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; }
        }
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { ReadText(attrs); }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected TextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        void ReadText(IAttributeSet attrs)
        {
            if (attrs == null) return;
            var t = attrs.GetAttributeValue("text"); if (t != null) text = ResourceTable.Resolve(t);
            var h = attrs.GetAttributeValue("hint"); if (h != null) Hint = ResourceTable.Resolve(h);
        }

        string text = "";
        internal ICharSequence formatted;
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        public string Text { get => text; set => SetTextInternal(value ?? "", null); }
        public ICharSequence TextFormatted { get => formatted ?? new Java.Lang.String(text); set => SetTextInternal(value?.ToString() ?? "", value); }
        public void SetText(ICharSequence text, BufferType type) => TextFormatted = text;
        public void SetText(string text, BufferType type) => Text = text;
        public void SetText(int resid) => Text = Resources.GetString(resid);
        internal IEditable Editable => new EditableText(this);
        void SetTextInternal(string value, ICharSequence f)
        {
            string old = text;
            var oldSeq = new Java.Lang.String(old);
            foreach (var w in watchers.ToArray()) w.BeforeTextChanged(oldSeq, 0, old.Length, value.Length);
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(oldSeq, 0, old.Length, value.Length));
            text = value; formatted = f;
            var seq = new Java.Lang.String(value);
            foreach (var w in watchers.ToArray()) w.OnTextChanged(seq, 0, old.Length, value.Length);
            TextChanged?.Invoke(this, new TextChangedEventArgs(seq, 0, old.Length, value.Length));
            foreach (var w in watchers.ToArray()) w.AfterTextChanged(Editable);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(Editable));
            OnTextSet();
        }
        internal virtual void OnTextSet() { }
        internal void RaiseEditorAction(Android.Views.InputMethods.ImeAction action) => EditorAction?.Invoke(this, new EditorActionEventArgs(false, action));
        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);
        public void RemoveTextChangedListener(ITextWatcher watcher) => watchers.Remove(watcher);
        /// <summary>
        /// The filters are stored, but setting text never runs them, unlike Android, where setText
        /// passes the text through the view's input filters.
        /// </summary>
        internal IInputFilter[] Filters = new IInputFilter[0];
        public string Hint { get; set; }
        public GravityFlags Gravity { get; set; }
        public virtual InputTypes InputType { get; set; }
        public virtual void SetRawInputType(InputTypes type) => InputType = type;
        int color = Android.Graphics.Color.Black.ToArgb();
        public int CurrentTextColor => color;
        public void SetTextColor(Color c) => color = c.ToArgb();
        /// <summary>
        /// Only the list's default color is kept, unlike Android, where the text color follows the
        /// view's state through the list.
        /// </summary>
        public void SetTextColor(ColorStateList colors) => color = colors.DefaultColor;
        public float TextSize { get; set; } = 28f;
        /// <summary>
        /// Every unit but Px is scaled by ScaledDensity here, so Dip, Pt, In and Mm sizes come out
        /// as if given in sp, unlike Android, which converts each unit by its own factor.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = unit == ComplexUnitType.Px ? size : size * DisplayMetrics.Screen.ScaledDensity;
        public Typeface Typeface { get; set; }
        /// <summary>
        /// The style argument is ignored, unlike Android, which applies the bold or italic style,
        /// faking it if the typeface lacks it.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;
        public TextPaint Paint { get; } = new TextPaint();
        public bool AllCaps { get; private set; }
        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;
        public int MaxLines { get; private set; } = int.MaxValue;
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;
        public ActionMode.ICallback CustomInsertionActionModeCallback { get; set; }
        public ActionMode.ICallback CustomSelectionActionModeCallback { get; set; }
        internal override string HostText => AllCaps ? text.ToUpperInvariant() : text;
        internal override string HostState => Join(base.HostState, text.Length == 0 && Hint != null ? "hint \"" + Hint + "\"" : null);
    }

    sealed class EditableText : Java.Lang.Object, IEditable
    {
        readonly TextView view;
        public EditableText(TextView view) { this.view = view; }
        public int Length() => view.Text.Length;
        public IEditable Append(ICharSequence text) { view.Text += text?.ToString(); return this; }
        public IEditable Append(string text) { view.Text += text; return this; }
        public void Clear() => view.Text = "";
        public IInputFilter[] GetFilters() => view.Filters;
        public void SetFilters(IInputFilter[] filters) => view.Filters = filters ?? new IInputFilter[0];
        public override string ToString() => view.Text;
        public IEnumerator<char> GetEnumerator() => view.Text.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected EditText(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int SelectionStart { get; private set; }
        /// <summary>
        /// The index is stored without a range check, unlike Android, which throws for an index
        /// outside the text.
        /// </summary>
        public void SetSelection(int index) => SelectionStart = index;
        internal override string HostKind => "EditText";
        internal override string HostState => Join(base.HostState, IsFocused ? "focused" : null);
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public IListAdapter Adapter { get; set; }
        public AdapterView.IOnItemClickListener OnItemClickListener { get; set; }
        public int Threshold { get; set; } = 2;
        /// <summary>
        /// The body is empty, so the drop-down background never changes, unlike Android, which sets
        /// it from the resource.
        /// </summary>
        public void SetDropDownBackgroundResource(int id) { }
        bool choosing;
        ListView dropDown;
        // Typing filters the adapter and shows the matches under the field; tapping one picks it.
        internal override void OnTextSet()
        {
            if (choosing || !(Adapter is IFilterable f) || Text.Length < Threshold) return;
            f.Filter.DoFilter(new Java.Lang.String(Text));
            if (dropDown != null && AndroidHost.Windows.Contains(this)) return;
            dropDown = new ListView(Context) { Adapter = Adapter };
            dropDown.ItemClick = (row, pos) =>
            {
                choosing = true;
                var item = Adapter.GetItem(pos);
                Text = f.Filter.ConvertResultToStringFormatted(item)?.ToString() ?? item?.ToString();
                choosing = false;
                DismissDropDown();
                OnItemClickListener?.OnItemClick(dropDown, row, pos, pos);
            };
            AndroidHost.AddWindow(this, dropDown);
        }
        public void DismissDropDown() { if (dropDown == null) return; AndroidHost.RemoveWindow(this); dropDown = null; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected Button(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { if (attrs?.GetAttributeValue("checked") == "true") isChecked = true; }
        bool isChecked;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
        public virtual bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); (Parent as RadioGroup)?.ChildChecked(this); }
        }
        public ColorStateList ButtonTintList { get; set; }
        /// <summary>
        /// The body is empty, so the drawable is dropped, unlike Android, which draws it as the
        /// button.
        /// </summary>
        public void SetButtonDrawable(Drawable d) { }
        public virtual void Toggle() => Checked = !Checked;
        internal override bool HandlesTap => true;
        public override bool PerformClick() { if (!Enabled) return false; Toggle(); base.PerformClick(); return true; }
        internal override string HostState => Join(base.HostState, Checked ? "checked" : null);
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { var src = attrs?.GetAttributeValue("src"); if (src != null) Drawable = Drawable.FromValue(src); }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected ImageView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Drawable { get; private set; }
        public void SetImageResource(int resId) => Drawable = Drawable.FromResource(resId);
        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public void SetImageBitmap(Bitmap bm) => Drawable = new BitmapDrawable(bm);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => Drawable?.SetColorFilter(color, mode);
        internal override string HostState => Join(base.HostState, (Drawable ?? Background)?.ToString());
    }

    public class ImageButton : ImageView
    {
        // As on Android, an image button has the theme's button background unless the layout names one.
        public ImageButton(Context context) : this(context, null) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Background ??= new Drawable(); }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int Progress { get; set; }
        public Drawable ProgressDrawable { get; set; }
    }

    public class RatingBar : ProgressBar
    {
        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser) { RatingBar = ratingBar; Rating = rating; FromUser = fromUser; }
            public RatingBar RatingBar { get; } public float Rating { get; } public bool FromUser { get; }
        }
        public RatingBar(Context context) : base(context) { }
        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool IsIndicator { get; set; }
        float rating;
        public float Rating { get => rating; set { rating = value; RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value, false)); } }
        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;
        internal void RateByUser(float value) { rating = value; RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value, true)); }
        internal override string HostState => Join(base.HostState, "rating " + rating);
    }

    public class FrameLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams { public LayoutParams(int width, int height) : base(width, height) { } public GravityFlags Gravity { get; set; } }
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected FrameLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height) => new LayoutParams(width, height);
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public const int Horizontal = 0, Vertical = 1;
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
        public LinearLayout(Context context) : base(context) { }
        /// <summary>
        /// Without an orientation attribute this gives Vertical, unlike Android, whose LinearLayout
        /// defaults to horizontal.
        /// </summary>
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = attrs?.GetAttributeValue("orientation") == "horizontal" ? Orientation.Horizontal : Orientation.Vertical; }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Orientation Orientation { get; set; }
        protected internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height) => new LayoutParams(width, height);
    }

    public class RelativeLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public readonly List<LayoutRules> Rules = new List<LayoutRules>();
            public void AddRule(LayoutRules verb) => Rules.Add(verb);
            /// <summary>
            /// The subject id is dropped, so rules such as Below keep no anchor view, unlike
            /// Android, which stores it with the verb.
            /// </summary>
            public void AddRule(LayoutRules verb, int subject) => Rules.Add(verb);
        }
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected RelativeLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height) => new LayoutParams(width, height);
    }

    public class RadioGroup : LinearLayout
    {
        public interface IOnCheckedChangeListener : Android.Runtime.IJavaObject { void OnCheckedChanged(RadioGroup group, int checkedId); }
        public new class LayoutParams : LinearLayout.LayoutParams { public LayoutParams(int width, int height) : base(width, height) { } }
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RadioGroup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        IOnCheckedChangeListener listener;
        public int CheckedRadioButtonId { get; private set; } = -1;
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) => listener = l;
        public void Check(int id) { var b = FindViewById(id) as CompoundButton; if (b != null) b.Checked = true; else SetChecked(id); }
        public void ClearCheck() { foreach (var b in Children.OfType<CompoundButton>()) if (b.Checked) b.Checked = false; SetChecked(-1); }
        internal void ChildChecked(CompoundButton b)
        {
            if (!b.Checked) return;
            foreach (var o in Children.OfType<CompoundButton>()) if (o != b && o.Checked) o.Checked = false;
            SetChecked(b.Id);
        }
        void SetChecked(int id) { if (CheckedRadioButtonId == id) return; CheckedRadioButtonId = id; listener?.OnCheckedChanged(this, id); }
        public override void AddView(View child, int index, ViewGroup.LayoutParams lp) { base.AddView(child, index, lp); if (child is CompoundButton b && b.Checked) ChildChecked(b); }
        protected internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height) => new LayoutParams(width, height);
    }

    // Adapters: lists take every item from their adapter and hold the rows as children.
    public interface IListAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }
    public interface IFilterable : Android.Runtime.IJavaObject { Filter Filter { get; } }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        internal event Action Changed;
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        protected readonly Context context;
        readonly int resource;
        internal readonly List<object> items;
        public ArrayAdapter(Context context, int resource, IList objects) { this.context = context; this.resource = resource; items = objects?.Cast<object>().ToList() ?? new List<object>(); }
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => Wrap(items[position]);
        public override long GetItemId(int position) => position;
        internal static Java.Lang.Object Wrap(object o) => o as Java.Lang.Object ?? (o is string s ? new Java.Lang.String(s) : o == null ? null : new Android.Runtime.Wrapped(o));
        public void Add(Java.Lang.Object item) { items.Add(item is Android.Runtime.Wrapped w ? w.Value : item is Java.Lang.String s ? s.ToString() : item); NotifyDataSetChanged(); }
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
        /// <summary>
        /// Returns null, unlike Android's ArrayAdapter, which returns a filter that keeps the items
        /// starting with the typed text.
        /// </summary>
        public virtual Filter Filter => null;
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var v = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            // A row view that is not a TextView is returned unchanged, unlike Android's
            // ArrayAdapter, which throws when the resource gives no TextView.
            if (v is TextView t) t.Text = items[position]?.ToString();
            return v;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, objects?.ToList()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, objects) { }
        public new T GetItem(int position) => (T)items[position];
    }

    public abstract class Filter : Java.Lang.Object
    {
        public class FilterResults : Java.Lang.Object
        {
            public FilterResults() { }
            public int Count { get; set; }
            public Java.Lang.Object Values { get; set; }
        }
        protected abstract FilterResults PerformFiltering(ICharSequence constraint);
        protected abstract void PublishResults(ICharSequence constraint, FilterResults results);
        public virtual ICharSequence ConvertResultToStringFormatted(Java.Lang.Object resultValue) => resultValue == null ? null : new Java.Lang.String(resultValue.ToString());
        // Filters at once (Android does the work on a worker thread and publishes on the UI thread).
        public void DoFilter(ICharSequence constraint) => PublishResults(constraint, PerformFiltering(constraint));
    }

    public abstract class AdapterView : ViewGroup
    {
        public interface IOnItemClickListener : Android.Runtime.IJavaObject { void OnItemClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemSelectedListener : Android.Runtime.IJavaObject { void OnItemSelected(AdapterView parent, View view, int position, long id); void OnNothingSelected(AdapterView parent); }
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        IListAdapter adapter;
        public virtual IListAdapter Adapter
        {
            get => adapter;
            set { if (adapter is BaseAdapter o) o.Changed -= Populate; adapter = value; if (value is BaseAdapter n) n.Changed += Populate; Populate(); }
        }
        public IOnItemClickListener OnItemClickListener { get; set; }
        public IOnItemSelectedListener OnItemSelectedListener { get; set; }
        internal Action<View, int> ItemClick;
        internal virtual void Populate()
        {
            var old = Children.ToArray();
            RemoveAllViews();
            if (adapter == null) return;
            for (int i = 0; i < adapter.Count; i++) AddView(adapter.GetView(i, null, this));
        }
        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick != null) { ItemClick(view, position); return true; }
            if (OnItemClickListener == null) return false;
            OnItemClickListener.OnItemClick(this, view, position, id);
            return true;
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// The body is empty, so the list keeps its position, unlike Android, which scrolls the row
        /// to the given offset.
        /// </summary>
        public void SetSelectionFromTop(int position, int y) { }
    }

    public class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int SelectedItemPosition { get; private set; }
        // Shows the selected row; a tap opens the list of all rows, a tap on one selects it.
        internal override void Populate()
        {
            RemoveAllViews();
            if (Adapter != null && Adapter.Count > 0) AddView(Adapter.GetView(Math.Min(SelectedItemPosition, Adapter.Count - 1), null, this));
        }
        public void SetSelection(int position)
        {
            SelectedItemPosition = position; Populate();
            OnItemSelectedListener?.OnItemSelected(this, GetChildAt(0), position, position);
        }
        internal override bool HandlesTap => true;
        public override bool PerformClick()
        {
            var list = new ListView(Context) { Adapter = Adapter };
            list.ItemClick = (row, pos) => { AndroidHost.RemoveWindow(this); SetSelection(pos); };
            AndroidHost.AddWindow(this, list);
            return true;
        }
    }

    public class PopupWindow : Java.Lang.Object
    {
        public interface IOnDismissListener : Android.Runtime.IJavaObject { void OnDismiss(); }
        public PopupWindow(Context context) { }
        public PopupWindow(View contentView) { ContentView = contentView; }
        public View ContentView { get; set; }
        public bool Focusable { get; set; }
        public bool OutsideTouchable { get; set; }
        public bool Touchable { get; set; } = true;
        public bool IsShowing { get; private set; }
        IOnDismissListener dismissListener;
        public void SetOnDismissListener(IOnDismissListener l) => dismissListener = l;
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
        {
            // The parent and gravity are ignored and x, y become the content view's position,
            // unlike Android, where gravity decides the edge the offsets are measured from.
            if (IsShowing) return;
            IsShowing = true;
            ContentView.SetX(x); ContentView.SetY(y);
            AndroidHost.AddWindow(this, ContentView);
        }
        /// <summary>
        /// Both Update overloads do nothing, unlike Android, which re-applies the size and flags to
        /// a showing popup.
        /// </summary>
        public void Update() { }
        public void Update(int width, int height) { }
        public void Dismiss() { if (!IsShowing) return; IsShowing = false; AndroidHost.RemoveWindow(this); dismissListener?.OnDismiss(); }
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        /// <summary>
        /// The duration is dropped, unlike Android, where it sets how long the toast stays on
        /// screen.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.Resources.GetString(resId));
        public void Show() => AndroidHost.ShowToast(text);
    }
}
