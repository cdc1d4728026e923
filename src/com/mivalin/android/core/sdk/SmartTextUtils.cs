/*
 * Measures the pixel width needed to fit the widest of several texts at a given size in the app's
 * font. The string overloads localize their keys first, and every overload funnels into the array
 * version, which borrows the caller's TextPaint or creates one.
 */
using System;
using Shared;
using Android.Text;
using Java.Lang;
using Android.Graphics;
using Android.App;

namespace com.mivalin.android.core.sdk
{
    public static class SmartTextUtils
    {
        public static float CalculateTextViewWidth(string textKey, float textSize, TextPaint measurePaint = null)
        {
            return CalculateTextViewWidth(new Java.Lang.String(LanguageUtils.LocalizedString(textKey)), textSize, measurePaint);
        }
        public static float CalculateTextViewWidth(string[] textKeys, float textSize, TextPaint measurePaint = null)
        {
            ICharSequence[] texts = new ICharSequence[textKeys.Length];

            for (var i = 0; i < textKeys.Length; i++)
            {
                texts[i] = new Java.Lang.String(LanguageUtils.LocalizedString(textKeys[i]));
            }
            return CalculateTextViewWidth(texts, textSize, measurePaint);
        }
        public static float CalculateTextViewWidth(ICharSequence text, float textSize, TextPaint measurePaint = null)
        {
            return CalculateTextViewWidth(new ICharSequence[] { text }, textSize, measurePaint);
        }

        public static float CalculateTextViewWidth(ICharSequence[] texts, float textSize, TextPaint measurePaint = null)
        {
            // Stays 0 for an empty array.
            float maxValue = 0;
            if (measurePaint == null)
            {
                measurePaint = new TextPaint();
            }
            var oldTextSize = measurePaint.TextSize;
            var oldFont = measurePaint.Typeface;
            // Size and typeface are changed only for measuring and restored afterwards, so a
            // caller's shared paint keeps its own settings.
            measurePaint.TextSize = textSize;
            measurePaint.SetTypeface(FontsManager.Instance.getTypeFace(Application.Context, false));

            foreach (ICharSequence text in texts)
            {
                // Measures the whole text; e.g. widths of 120 and 95 pixels give a result of 120.
                var value = measurePaint.MeasureText(text, 0, text.Length());
                if (value > maxValue)
                {
                    maxValue = value;
                }
            }
            measurePaint.TextSize = oldTextSize;
            measurePaint.SetTypeface(oldFont);

            return maxValue;
        }
    }
}
