using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Shared;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// TextViewArrayAdapter that derives from ArrayAdapter<ICharSequence>
    /// Used to supply each iteam in the list of objects to create a view for it
    /// and it Overrides GetView() so that it sets the TextView
    /// Frontend(XML)
    /// </summary>
    public class TextViewArrayAdapter : ArrayAdapter<Java.Lang.ICharSequence>
    {
        /// <summary>
        /// context
        /// </summary>
        private Context context;
        /// <summary>
        /// textViewResourceId
        /// </summary>
        private int textViewResourceId;
        /// <summary>
        /// The list of objects shown by the adapter
        /// </summary>
        protected List<Java.Lang.ICharSequence> objects;

        /// <summary>
        /// Only Start and End also set TextAlignment; any other gravity leaves the alignment a
        /// recycled row already had.
        /// </summary>
        public GravityFlags textGravity = GravityFlags.Start;
        public int rowHeight;
        public float itemTextSize;
        public Android.Graphics.Color? itemTextColor;

        /// <summary>
        /// Constructor
        /// </summary>
        public TextViewArrayAdapter(Context context, int textViewResourceId, List<string> objects) : base(context, textViewResourceId, Android.Runtime.CharSequence.ArrayFromStringArray(objects.ToArray()))
        {
            this.context = context;
            this.textViewResourceId = textViewResourceId;
            // Keeps its own copy of the items for measureItemsWidth; the base adapter got a
            // separate converted array, so later Add or Remove on the adapter is not reflected
            // here.
            this.objects = new List<Java.Lang.ICharSequence>(Android.Runtime.CharSequence.ArrayFromStringArray(objects.ToArray()));
        }

        public TextViewArrayAdapter(Context context, int textViewResourceId, List<Java.Lang.ICharSequence> objects) : base(context, textViewResourceId, objects)
        {
            this.context = context;
            this.textViewResourceId = textViewResourceId;
            // Here the same list instance is shared with the base adapter, unlike the string
            // constructor.
            this.objects = objects;
        }

        /// <summary>
        /// GetView() overriden to set the TextView of the row
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused as is, so every styling step below must run on each call,
            // not only on inflate.
            if (convertView == null)
            {
                convertView = LayoutInflater
                    .From(this.context)
                    .Inflate(this.textViewResourceId, parent, false);
            }
            // Rows whose layout root is not a TextView are returned unstyled and with no text set.
            TextView item = convertView as TextView;
            if (item != null)
            {
                item.Gravity = textGravity;
                if(textGravity == GravityFlags.Start)
                {
                    item.TextAlignment = TextAlignment.ViewStart;
                }
                else if (textGravity == GravityFlags.End)
                {
                    item.TextAlignment = TextAlignment.ViewEnd;
                }

                // Zero or negative keeps the height from the row layout; the row must already have
                // LayoutParameters from inflation.
                if (rowHeight > 0)
                {
                    var layoutParams = item.LayoutParameters;
                    layoutParams.Height = rowHeight;
                    item.LayoutParameters = layoutParams;
                }
                // Spannable buffer keeps any styling spans carried by the ICharSequence items.
                item.SetText(GetItem(position), TextView.BufferType.Spannable);
                if(itemTextSize > 0)
                {
                    item.SetTextSize(ComplexUnitType.Px, itemTextSize);
                }
                if(itemTextColor != null)
                {
                    item.SetTextColor((Android.Graphics.Color)itemTextColor);
                }
                // Runs after the text is set so the bold flag is read from the typeface the row
                // already has.
                FontsManager.Instance.overrideFont(item, item.Typeface != null && item.Typeface.Style == Android.Graphics.TypefaceStyle.Bold);
            }
            return convertView;
        }

        /// <summary>
        /// Measures the longest string in the list of objects
        /// </summary>
        /// <param name="textSize">text size</param>
        /// <returns>Return the max width</returns>
        public float measureItemsWidth(float textSize)
        {
            // The width is truncated to a whole pixel before being returned as float.
            return (int)SmartTextUtils.CalculateTextViewWidth(objects.ToArray(), textSize, null);
        }
    }
}
