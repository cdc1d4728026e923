using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Text view whose text is scaled down to fit its box (drawing is not done here, so it keeps its size).
    /// </summary>
    public class SmartScalableTextView : TextView
    {
        public SmartScalableTextView(Context context) : base(context) { }
        public SmartScalableTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    /// <summary>
    /// A value with a description before it and a unit after it, e.g. "Average weight: 1.20 lb".
    /// </summary>
    public class SmartDescriptionedTextView : TextView
    {
        string prefix, valueText, postfix;
        public SmartDescriptionedTextView(Context context) : base(context) { }
        public SmartDescriptionedTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public string Prefix { get => prefix; set { prefix = value; Compose(); } }
        public string ValueText { get => valueText; set { valueText = value; Compose(); } }
        public string Postfix { get => postfix; set { postfix = value; Compose(); } }

        void Compose() => Text = string.Join(" ", new[] { prefix, valueText, postfix }.Where(s => !string.IsNullOrEmpty(s)));
    }

    /// <summary>
    /// A field showing the selected entry; tapping it opens the list of entries below it, and
    /// tapping an entry closes the list and reports its position.
    /// </summary>
    public class SmartDropdownView : LinearLayout
    {
        readonly TextView selectedView;
        readonly List<TextView> itemViews = new List<TextView>();
        Action<int> onItemSelected;

        public SmartDropdownView(Context context) : this(context, null) { }
        public SmartDropdownView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            selectedView = new TextView(context);
            selectedView.Click += (s, e) => { if (itemViews.Count > 0) HideDropdown(true, false); else ShowDropdown(); };
            AddView(selectedView, 0);
        }

        public List<ICharSequence> dropdownItems { get; set; } = new List<ICharSequence>();
        public List<string> dropdownItemsStr
        {
            get => dropdownItems.Select(i => i?.ToString()).ToList();
            set => dropdownItems = (value ?? new List<string>()).Select(s => (ICharSequence)new Java.Lang.String(s ?? "")).ToList();
        }
        public ICharSequence selectedItemText
        {
            get => selectedView.TextFormatted;
            set => selectedView.TextFormatted = value;
        }

        public void SetOnItemSelected(Action<int> callback) => onItemSelected = callback;

        void ShowDropdown()
        {
            for (int i = 0; i < dropdownItems.Count; i++)
            {
                int position = i;
                var item = new TextView(Context) { TextFormatted = dropdownItems[i] };
                item.Click += (s, e) => { HideDropdown(true, true); onItemSelected?.Invoke(position); };
                itemViews.Add(item);
                AddView(item);
            }
        }

        public void HideDropdown(bool animated, bool contentSelected)
        {
            foreach (var item in itemViews) RemoveView(item);
            itemViews.Clear();
        }
    }
}
