// Stands in for Android.Graphics (+ .Drawables): colours, bitmaps, geometry and drawables as plain values (nothing is drawn).
using System;
using System.Collections.Generic;

namespace Android.Graphics
{
    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public struct Color
    {
        public byte A, R, G, B;
        public Color(int argb) { A = (byte)(argb >> 24); R = (byte)(argb >> 16); G = (byte)(argb >> 8); B = (byte)argb; }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { A = (byte)a; R = (byte)r; G = (byte)g; B = (byte)b; }
        public int ToArgb() => A << 24 | R << 16 | G << 8 | B;
        public static implicit operator int(Color c) => c.ToArgb();
        public static Color Argb(int a, int r, int g, int b) => new Color(r, g, b, a);
        public static Color HSVToColor(float[] hsv)
        {
            float h = ((hsv[0] % 360) + 360) % 360 / 60f, s = hsv[1], v = hsv[2];
            int i = (int)Math.Floor(h); float f = h - i, p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
            var (r, g, b) = i switch { 0 => (v, t, p), 1 => (q, v, p), 2 => (p, v, t), 3 => (p, q, v), 4 => (t, p, v), _ => (v, p, q) };
            return new Color((int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255));
        }
        public static Color AntiqueWhite => new Color(unchecked((int)0xFFFAEBD7));
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Transparent => new Color(0);
        public override string ToString() => $"#{ToArgb():X8}";
    }

    public class Point : Java.Lang.Object
    {
        public Point() { }
        public Point(int x, int y) { X = x; Y = y; }
        public int X, Y;
    }

    public class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }
        public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
    }

    public class RectF : Java.Lang.Object
    {
        public float Left, Top, Right, Bottom;
        public RectF(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public float Width() => Right - Left;
        public float Height() => Bottom - Top;
        public bool Contains(float x, float y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;
    }

    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object { Mode() { } public static Mode SrcAtop { get; } = new Mode(); }
    }

    public class Typeface : Java.Lang.Object
    {
        public Typeface(string family, TypefaceStyle style) { Family = family; Style = style; }
        public string Family { get; }
        public TypefaceStyle Style { get; }
        public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);
        /// <summary>
        /// The manager is ignored and no asset is read: the path becomes the family name, while
        /// Android loads the font file from the app's assets.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(path, TypefaceStyle.Normal);
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.Family, style);
    }

    // Pixels kept as ARGB ints.
    public class Bitmap : Java.Lang.Object
    {
        public sealed class Config : Java.Lang.Object { Config() { } public static Config Argb8888 { get; } = new Config(); }
        readonly int[] pixels;
        Bitmap(int w, int h) { Width = w; Height = h; pixels = new int[w * h]; }
        /// <summary>
        /// The config is ignored and every bitmap holds ARGB ints; Android throws when the width or
        /// height is not positive, but this stub accepts zero.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);
        public int Width { get; }
        public int Height { get; }
        /// <summary>
        /// There is no bounds check on x and y: an x past the width can read the next row here,
        /// where Android throws IllegalArgumentException.
        /// </summary>
        public int GetPixel(int x, int y) => pixels[y * Width + x];
        public void SetPixel(int x, int y, int color) => pixels[y * Width + x] = color;
        public override string ToString() => $"bitmap {Width}x{Height}";
    }

    public class Paint : Java.Lang.Object
    {
        public sealed class Align : Java.Lang.Object { Align() { } public static Align Left { get; } = new Align(); public static Align Center { get; } = new Align(); }
        public sealed class Style : Java.Lang.Object { Style() { } public static Style Stroke { get; } = new Style(); public static Style Fill { get; } = new Style(); }
        public class FontMetrics : Java.Lang.Object { public float Ascent, Descent; }
        public Paint() { }
        public Color Color { get; set; }
        public float StrokeWidth { get; set; }
        public Align TextAlign { get; set; } = Align.Left;
        public float TextSize { get; set; } = 28f;
        public Typeface Typeface { get; set; }
        public Style PaintStyle { get; private set; } = Style.Fill;
        public void SetStyle(Style style) => PaintStyle = style;
        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;
        // Text metrics of a plain sans font: each character ~0.55 em wide.
        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize * 0.55f;
        public float MeasureText(Java.Lang.ICharSequence text, int start, int end) => (end - start) * TextSize * 0.55f;
        public void GetTextBounds(string text, int start, int end, Rect bounds) => bounds.Set(0, (int)-TextSize, (int)((end - start) * TextSize * 0.55f), 0);
        public FontMetrics GetFontMetrics() => new FontMetrics { Ascent = -0.93f * TextSize, Descent = 0.24f * TextSize };
    }

    public class Canvas : Java.Lang.Object
    {
        readonly Bitmap bitmap;
        public Canvas(Bitmap bitmap) { this.bitmap = bitmap; }
        public int Width => bitmap?.Width ?? 0;
        public int Height => bitmap?.Height ?? 0;
        // What was drawn, kept so the host can show and tap it: rectangles with their colour and the text drawn inside.
        internal readonly System.Collections.Generic.List<(RectF rect, Color color, string text)> Drawn = new System.Collections.Generic.List<(RectF, Color, string)>();
        /// <summary>
        /// Empty body: nothing is copied, unlike Android, which draws the bitmap's pixels onto the
        /// canvas at left and top.
        /// </summary>
        public void DrawBitmap(Bitmap b, float left, float top, Paint paint) { }
        public void DrawRect(RectF rect, Paint paint) => Drawn.Add((rect, paint.Color, null));
        public void DrawRect(float left, float top, float right, float bottom, Paint paint) => DrawRect(new RectF(left, top, right, bottom), paint);
        public void DrawText(string text, float x, float y, Paint paint)
        {
            int i = Drawn.FindLastIndex(d => d.rect.Contains(x, y) || (x >= d.rect.Left && x <= d.rect.Right));
            if (i >= 0) Drawn[i] = (Drawn[i].rect, Drawn[i].color, Drawn[i].text == null ? text : Drawn[i].text + " " + text);
        }
    }
}

namespace Android.Content.Res { public class AssetManager : Java.Lang.Object { } }

namespace Android.Graphics.Drawables
{
    public enum ClipDrawableOrientation { Horizontal = 1, Vertical = 2 }

    public class Drawable : Java.Lang.Object
    {
        public string Name { get; protected set; }
        public Color? ColorFilter { get; private set; }
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public Rect Bounds { get; } = new Rect();
        public void SetBounds(int left, int top, int right, int bottom) => Bounds.Set(left, top, right, bottom);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = color;
        public virtual void Draw(Canvas canvas) { }
        internal static Drawable FromResource(int id) => id == 0 ? null : new Drawable { Name = "@drawable/" + (ResourceTable.Name("drawable", id) ?? ResourceTable.Name("mipmap", id) ?? id.ToString()) };
        internal static Drawable FromValue(string raw) =>
            raw.StartsWith("@drawable/") || raw.StartsWith("@mipmap/") ? new Drawable { Name = raw } : new ColorDrawable(new Color(ResourceTable.ParseColor(raw)));
        public override string ToString() => Name ?? GetType().Name;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; Name = color.ToString(); }
        public Color Color { get; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; Name = bitmap?.ToString(); }
        public Bitmap Bitmap { get; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
    }

    public class ClipDrawable : Drawable
    {
        /// <summary>
        /// Only the name is kept: the wrapped drawable, gravity and orientation are ignored, where
        /// Android clips the wrapped drawable along that orientation by its level.
        /// </summary>
        public ClipDrawable(Drawable drawable, Android.Views.GravityFlags gravity, ClipDrawableOrientation orientation) { Name = "clip " + drawable; }
    }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable() { }
        public Color Color { get; private set; }
        public float CornerRadius { get; private set; }
        public void SetColor(int argb) => Color = new Color(argb);
        public void SetCornerRadius(float radius) => CornerRadius = radius;
        /// <summary>
        /// This overload and the one below have empty bodies, so no stroke is kept, while Android
        /// gives the shape an outline of that width and colour.
        /// </summary>
        public void SetStroke(int width, int color) { }
        public void SetStroke(int width, Android.Content.Res.ColorStateList colors) { }
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable(Shapes.Shape shape) { }
        public Paint Paint { get; } = new Paint();
    }

    public class StateListDrawable : Drawable
    {
        public readonly List<(int[] states, Drawable drawable)> States = new List<(int[], Drawable)>();
        public void AddState(int[] stateSet, Drawable drawable) => States.Add((stateSet, drawable));
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object { }
    public class RectShape : Shape { }
}

namespace Android.Graphics.Pdf { public sealed class PdfDocument : Java.Lang.Object { } }
