/*
 * Draws a colored button with an icon and an optional label into a rectangle on a canvas, and
 * reports taps that land inside it. onDraw must run before OnClick can match anything. Drawing
 * stores the rectangle and row position that OnClick later tests and passes on to onClickEvent
 * subscribers.
 */
namespace com.mivalin.android.core
{
	using System;
	using Android.Graphics;
	using Android.App;
	using com.mivalin.android.core.sdk;
	using global::Android.Support.V4.Content;
    using Java.Lang;

    public class UnderlayButton : Java.Lang.Object

	{
		private string text;
		private int imageResIdForSmallRow;
		private Android.Graphics.Color color;
		private int pos;
		private RectF clickRegion;
		private Android.Graphics.Typeface regularFont;
		public event EventHandler<int> onClickEvent;

		public UnderlayButton(string text, int imageResIdForSmallRow, Android.Graphics.Color color)
		{
			regularFont = FontsManager.Instance.getTypeFace(Application.Context, false);
			this.text = text;
			this.imageResIdForSmallRow = imageResIdForSmallRow;
			this.color = color;
		}

		/// <summary>
		/// Returns whether the point lay in the last drawn rectangle. Subscribers receive the
		/// position given to that draw.
		/// </summary>
		public bool OnClick(float x, float y)
		{
			if (clickRegion != null && clickRegion.Contains(x, y))
			{
				onClickEvent?.Invoke(this, pos);
				return true;
			}
			return false;
		}

		public void onDraw(Canvas canvas, RectF rect, int pos)
		{
			Paint p = new Paint();
			p.Color = color;
			canvas.DrawRect(rect, p);
			p.Color = Color.White;
			p.TextSize = DpiToPixelConverter.Convert(13f);
			p.SetTypeface(regularFont);

			float height = rect.Height();
			float width = rect.Width();
			float heightDpi = PixelToDpiConverter.Convert(height);
			// The label is shown only in rows taller than 80 dp; shorter rows get the icon alone.
			string displayableText = heightDpi > 80f ? text : null;

			p.TextAlign = Paint.Align.Left;
			float locationX = width / 2;
			float locationY = height / 2;
			Rect textBounds = new Rect();
			// Null when the drawable cannot be loaded or rasterized, which leaves a text-only or
			// empty button.
			Bitmap drawableBitmap = getBitmapFromVector(imageResIdForSmallRow);
			if (drawableBitmap != null && displayableText != null)
			{
				p.GetTextBounds(displayableText, 0, displayableText.Length, textBounds);
				float imageXLocation = rect.Left + locationX;
				int drawableHeight = drawableBitmap.Height;
				int textHeight = textBounds.Height();

				float absouluteBottomTop = rect.Bottom - height / 2;
				int margin = DpiToPixelConverter.Convert(24f);
				// Icon and text are centered as one block. The icon's top sits half the icon
				// height plus half the text height above the vertical center, and the text
				// baseline is placed 24 dp below the icon.
				float absoluteImageTop = absouluteBottomTop - drawableHeight / 2 - textHeight / 2;

				canvas.DrawBitmap(drawableBitmap, imageXLocation - drawableBitmap.Width / 2, absoluteImageTop, p);

				// Labels longer than 11 characters that contain a space get one line per word,
				// each 12 dp below the previous. "Remove item" has 11 characters and stays on one
				// line, while "Delete this item" becomes three lines.
				if (displayableText.Contains(" ") && displayableText.Length > 11)
				{
					var parts = displayableText.Split(' ');
					for (int i = 0; i < parts.Length; i++)
					{
						var displayable = parts[i];
						p.GetTextBounds(displayable, 0, displayable.Length, textBounds);
						canvas.DrawText(displayable, imageXLocation - textBounds.Width() / 2, absoluteImageTop + drawableHeight + margin + DpiToPixelConverter.Convert(12f) * i, p);
					}
				}
				else
				{
					canvas.DrawText(displayableText, imageXLocation - textBounds.Width() / 2, absoluteImageTop + drawableHeight + margin, p);
				}


			}
			else if (drawableBitmap != null)
			{
				canvas.DrawBitmap(drawableBitmap, rect.Left + locationX - drawableBitmap.Width / 2, rect.Top + locationY - drawableBitmap.Height / 2, p);
			}
			else if (displayableText != null)
			{
				p.GetTextBounds(displayableText, 0, displayableText.Length, textBounds);
				canvas.DrawText(displayableText, rect.Left + locationX - textBounds.Width() / 2, rect.Top + locationY, p);
			}


			// Saved for OnClick; this is the same RectF object the caller passed in, not a copy.
			clickRegion = rect;
			this.pos = pos;
			textBounds?.Dispose();
			p?.Dispose();
		}

		/// <summary>
		/// Draws the drawable at its intrinsic size into an ARGB_8888 bitmap, which also works for
		/// vector drawables; any exception yields null.
		/// </summary>
		private Bitmap getBitmapFromVector(int drawableId)
		{
			try
			{
				global::Android.Graphics.Drawables.Drawable drawable = ContextCompat.GetDrawable(Application.Context, drawableId);
				Bitmap bitmap = Bitmap.CreateBitmap(drawable.IntrinsicWidth, drawable.IntrinsicHeight, Bitmap.Config.Argb8888);
				Canvas canvas = new Canvas(bitmap);
				drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
				drawable.Draw(canvas);

				canvas?.Dispose();
				return bitmap;
			}
			catch
			{

			}

			return null;
		}

		/// <summary>
		/// Drops click subscribers and disposes the saved rectangle.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				onClickEvent = null;

				if (clickRegion != null)
				{
					clickRegion?.Dispose();
					clickRegion = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
