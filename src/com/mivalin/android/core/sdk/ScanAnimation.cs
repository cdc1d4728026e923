/*
 * Custom view that draws a horizontal line sweeping up and down inside a bordered box, redrawing
 * itself continuously. OnSizeChanged sets the sweep range and horizontal inset from the view size.
 * OnDraw advances the line position on a timer and requests the next frame. The border stroke
 * switches between a dark normal tint and a reddish offline tint, and Show and Hide post
 * visibility changes to the view's thread.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Views;

namespace com.mivalin.android.core.sdk
{
    public class ScanAnimation : View
    {
        private const int DELAY = 100;
        /// <summary>
        /// Used both as the border stroke width in pixels and as the topmost line position, so the
        /// line starts just inside the border.
        /// </summary>
        private const int INITIAL_POS = 25;
        private object mSvgLock = new object();

        private Paint paintRedLine;
        private int pos;
        private bool fwd = true;
        private long lastTick;
        private int left, right, animWidth;
        private int fwdCount;
        private const int fwdJump = 5;

        private int viewHeight;
        private int viewWidth;

        GradientDrawable border;

        public ScanAnimation(Context context = null)
        : base(Android.App.Application.Context)//not always will context be non-null, so the context has to be ignored to apply the overloading correctly
        {
            //paint scanned barcode pos
            lastTick = 0;
            paintRedLine = new Paint();
            int animationColor = ContextCompat.GetColor(Context, Resource.Color.scanAnimationColor);
            var color = new Android.Graphics.Color(animationColor);
            paintRedLine.Color = color;
            paintRedLine.SetStyle(Paint.Style.Stroke);
            paintRedLine.StrokeWidth = 3;

            border = new GradientDrawable();
            SetBackgroundStrokeToNormal();
            Background = border;
        }

        public void SetBackgroundStrokeToOffline()
        {
            border.SetStroke(INITIAL_POS, Android.Graphics.Color.Argb(140, 239, 71, 61));
        }

        public void SetBackgroundStrokeToNormal()
        {
            border.SetStroke(INITIAL_POS, Android.Graphics.Color.Argb(75, 0, 0, 0));
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            this.viewHeight = h;
            this.viewWidth = w;

            this.pos = INITIAL_POS;
            // The line moves between y = 25 and y = height − 25; for a 400 px tall view, animWidth
            // is 375.
            this.animWidth = this.viewHeight - pos;

            // Horizontal inset of one thirtieth of the width: w = 900 gives a line from x = 30 to
            // x = 870.
            this.left = w / 30;
            this.right = w - left;
        }

        protected override void OnDraw(Canvas canvas)
        {
            lock (mSvgLock)
            {
                // DateTime ticks are 100 ns, so dividing by 1000 counts 0.1 ms units and the
                // threshold of 100 means 10 ms. The line therefore steps 5 px at most every 10 ms,
                // whatever the frame rate.
                if ((DateTime.Now.Ticks - lastTick) / 1000 >= DELAY)
                {
                    if (fwd && pos < animWidth) //moving from top to bottom
                    {
                        pos += fwdJump;
                        fwdCount++;
                        if (pos >= animWidth)
                        {
                            fwd = false;
                        }
                    }
                    else //moving from bottom to top
                    {
                        pos += -fwdJump;
                        fwdCount += -1;
                        if (pos <= INITIAL_POS)
                        {
                            fwd = true;
                        }
                    }
                    lastTick = DateTime.Now.Ticks;
                }
                canvas.DrawRect(left, pos, right, pos + 1, paintRedLine);
                // Requesting another draw from inside OnDraw keeps the animation running for as
                // long as the view is being drawn.
                PostInvalidate();
            }
        }

        public void Show()
        {
            this.Post(() =>
            {
                this.Visibility = ViewStates.Visible;
            });
        }

        public void Hide()
        {
            this.Post(() =>
            {
                this.Visibility = ViewStates.Gone;
            });
        }

    }
}
