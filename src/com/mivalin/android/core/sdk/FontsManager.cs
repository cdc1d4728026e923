using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Puts the app's two fonts (from IFontsProvider, files in the assets) on text views; one
    /// Typeface of each weight is loaded and kept.
    /// </summary>
    public class FontsManager
    {
        public static FontsManager Instance { get; } = new FontsManager();
        Typeface regular, bold;

        public Typeface getTypeFace(Context context, bool isBold)
        {
            var cached = isBold ? bold : regular;
            if (cached != null) return cached;
            var provider = SmartResolver.GetInstance<IFontsProvider>() ?? new FontsProvider();
            var name = isBold ? provider.GetBoldFontName() : provider.GetRegularFontName();
            Typeface font;
            try { font = Typeface.CreateFromAsset((context ?? Application.Context).Assets, name); }
            catch { font = Typeface.Default; }
            return isBold ? (bold = font) : (regular = font);
        }

        public void overrideFont(TextView view, bool isBold = false)
        {
            if (view != null) view.Typeface = getTypeFace(view.Context, isBold);
        }

        /// <summary>Text views get the font; view groups pass it on to every text view inside them.</summary>
        public void overrideFonts(List<View> views, bool isBold = false)
        {
            if (views == null) return;
            foreach (var view in views)
            {
                if (view is TextView textView) overrideFont(textView, isBold);
                else if (view is ViewGroup group)
                {
                    var children = new List<View>();
                    for (int i = 0; i < group.ChildCount; i++) children.Add(group.GetChildAt(i));
                    overrideFonts(children, isBold);
                }
            }
        }
    }
}
