// Stands in for Android.Text (+ .Method, .Style): editable text, watchers, spans (kept as plain text) and text paint.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Java.Lang;

namespace Android.Text
{
    [Flags] public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, NumberFlagDecimal = 8192, NumberVariationPassword = 16, TextVariationPassword = 128 }
    public enum SpanTypes { ExclusiveExclusive = 33, ExclusiveInclusive = 34, InclusiveExclusive = 17, InclusiveInclusive = 18 }

    public interface IInputFilter : Android.Runtime.IJavaObject { }
    public interface ISpanned : ICharSequence { }
    public interface ISpannable : ISpanned { void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags); }
    public interface IEditable : ICharSequence
    {
        IEditable Append(ICharSequence text);
        IEditable Append(string text);
        void Clear();
        IInputFilter[] GetFilters();
        void SetFilters(IInputFilter[] filters);
    }
    public interface ITextWatcher : Android.Runtime.IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(ICharSequence text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public ICharSequence Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }
    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    // Text with spans: the spans are kept beside the characters.
    public class SpannableString : Java.Lang.Object, ISpannable
    {
        protected string text;
        public readonly List<(Java.Lang.Object what, int start, int end)> Spans = new List<(Java.Lang.Object, int, int)>();
        public SpannableString(string text) { this.text = text ?? ""; }
        public SpannableString(ICharSequence text) : this(text?.ToString()) { }
        /// <summary>
        /// This stub checks neither the flags nor the bounds, and nothing is styled; Android's
        /// SpannableString throws IndexOutOfBoundsException when start or end lies outside the
        /// text.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add((what, start, end));
        public int Length() => text.Length;
        public override string ToString() => text;
        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    public class SpannableStringBuilder : SpannableString
    {
        public SpannableStringBuilder(string text) : base(text) { }
        public SpannableStringBuilder(ICharSequence text) : base(text) { }
    }

    /// <summary>
    /// Only &lt;br&gt; becomes a line break here; Android's Html.fromHtml also sets paragraphs such
    /// as &lt;p&gt; apart.
    /// </summary>
    public static class Html
    {
        // Markup is dropped, entities decoded: the text the screen shows.
        public static ISpanned FromHtml(string source) =>
            new SpannableString(System.Net.WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(source ?? "", "<br\\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]+>", "")));
    }

    public class TextPaint : Android.Graphics.Paint { public TextPaint() { } }
}

namespace Android.Text.Method
{
    public class PasswordTransformationMethod : Java.Lang.Object
    {
        /// <summary>
        /// This takes the length once, so later edits to source do not show; Android's
        /// transformation wraps the source and follows its changes.
        /// </summary>
        public virtual ICharSequence GetTransformationFormatted(ICharSequence source, Android.Views.View view) => new Java.Lang.String(new string('•', source?.Length() ?? 0));
    }
}

namespace Android.Text.Style
{
    public class AbsoluteSizeSpan : Java.Lang.Object { public AbsoluteSizeSpan(int size) { Size = size; } public int Size { get; } }
    public class ForegroundColorSpan : Java.Lang.Object { public ForegroundColorSpan(Android.Graphics.Color color) { Color = color; } public Android.Graphics.Color Color { get; } }
    public class StyleSpan : Java.Lang.Object { public StyleSpan(Android.Graphics.TypefaceStyle style) { Style = style; } public Android.Graphics.TypefaceStyle Style { get; } }
    public class UnderlineSpan : Java.Lang.Object { }
}
