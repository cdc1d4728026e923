using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Small Java listener objects that forward the Android callback to a C# delegate.
    /// </summary>
    public class OnClickListener : Java.Lang.Object, View.IOnClickListener
    {
        readonly Action<View> action;
        public OnClickListener(Action action) { this.action = v => action?.Invoke(); }
        public OnClickListener(Action<View> action) { this.action = action; }
        public void OnClick(View v) => action?.Invoke(v);
    }

    public class OnLongClickListener : Java.Lang.Object, View.IOnLongClickListener
    {
        readonly Func<bool> action;
        public OnLongClickListener(Func<bool> action) { this.action = action; }
        public bool OnLongClick(View v) => action != null && action();
    }

    public class OnFocusChangedListener : Java.Lang.Object, View.IOnFocusChangeListener
    {
        readonly Action<bool> action;
        public OnFocusChangedListener(Action<bool> action) { this.action = action; }
        public void OnFocusChange(View v, bool hasFocus) => action?.Invoke(hasFocus);
    }

    public class DialogOnDismissListener : Java.Lang.Object, IDialogInterfaceOnDismissListener
    {
        readonly Action action;
        public DialogOnDismissListener(Action action) { this.action = action; }
        public void OnDismiss(IDialogInterface dialog) => action?.Invoke();
    }

    public class DialogOnShowListener : Java.Lang.Object, IDialogInterfaceOnShowListener
    {
        readonly Action action;
        public DialogOnShowListener(Action action) { this.action = action; }
        public void OnShow(IDialogInterface dialog) => action?.Invoke();
    }

    /// <summary>
    /// Text watcher reporting the text after each change, as the editable, as a string or as a bare call.
    /// </summary>
    public class OnEditTextChangeListener : Java.Lang.Object, ITextWatcher
    {
        Action<IEditable> onEditable;
        readonly Action<string> onText;
        readonly Action onChange;
        public OnEditTextChangeListener() { }
        public OnEditTextChangeListener(Action<string> onText) { this.onText = onText; }
        public OnEditTextChangeListener(Action onChange) { this.onChange = onChange; }
        public void afterTextChanged(Action<IEditable> action) { onEditable = action; }

        public void AfterTextChanged(IEditable s)
        {
            onEditable?.Invoke(s);
            onText?.Invoke(s?.ToString() ?? "");
            onChange?.Invoke();
        }
        public void BeforeTextChanged(ICharSequence s, int start, int count, int after) { }
        public void OnTextChanged(ICharSequence s, int start, int before, int count) { }
    }

    /// <summary>
    /// Lets one click through at a time: a click that arrives before the UI queue has finished the
    /// previous one (a double tap) is dropped.
    /// </summary>
    public class SafeClickImposer : IDisposable
    {
        readonly List<KeyValuePair<View, EventHandler>> imposed = new List<KeyValuePair<View, EventHandler>>();
        bool busy;

        public void Impose(View view, Action action)
        {
            if (view == null) return;
            // As SetOnClickListener does: a view's new action replaces the one imposed before.
            foreach (var pair in imposed.FindAll(p => p.Key == view)) view.Click -= pair.Value;
            imposed.RemoveAll(p => p.Key == view);
            EventHandler handler = (s, e) => Run(view, action);
            view.Click += handler;
            imposed.Add(new KeyValuePair<View, EventHandler>(view, handler));
        }

        internal void Run(View view, Action action)
        {
            if (busy) return;
            busy = true;
            try { action?.Invoke(); }
            finally { if (view == null || !view.Post(() => busy = false)) busy = false; }
        }

        public void Dispose()
        {
            foreach (var pair in imposed) pair.Key.Click -= pair.Value;
            imposed.Clear();
        }
    }

    /// <summary>
    /// Row click listener for lists: forwards clicks and long clicks with the row position;
    /// onSafeClick drops a second click that comes before the first one is done.
    /// </summary>
    public class RecyclerClickListener : IClickListener
    {
        readonly Action<View, int> onClick;
        readonly Action<View, int> onLongClick;
        readonly SafeClickImposer guard = new SafeClickImposer();

        public RecyclerClickListener(Action<View, int> onClick, Action<View, int> onLongClick = null)
        {
            this.onClick = onClick;
            this.onLongClick = onLongClick;
        }

        public void OnClick(View view, int position) => onClick?.Invoke(view, position);
        public void OnLongClick(View view, int position) => onLongClick?.Invoke(view, position);
        public void OnCheckedChange(View view, int position, bool isChecked) { }
        public void onSafeClick(View view, int position) => guard.Run(view, () => OnClick(view, position));
    }
}
