/*
 * Swipe-to-confirm control: the user drags a sliding view to the right end, and on release there
 * the registered listener decides whether the swipe completes. OnTouch and moveAction move the
 * slider and mark it activated once it passes 85% of the width. A release short of the end, or one
 * the listener rejects, resets it. While the view is resumed, untouched and not completed,
 * AnimateSwipingView loops a small nudge right and back as a hint. The inflated layout is added as
 * a child only on attach, sized from this view's layout parameters.
 */
using Android.Annotation;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using Shared;
using com.mivalin.android.core.sdk;
using Android.Support.V4.Content;
using Android.Graphics;

namespace com.mivalin.android.core.sdk
{
    public class SwipeableButtonView : LinearLayout, View.IOnTouchListener
    {
        private ViewGroup container;
        public View slidingView;
        private SmartScalableTextView swipeTextView;
        /// <summary>
        /// Holds the last answer of the listener's onInterceptSwipeComplete; while true, releases
        /// and cancels skip the reset. onResume clears it.
        /// </summary>
        private bool allowCompleteSwipe;
        private bool completed;
        private bool resumed;
        private bool isTouching;
        private bool isAnimating;
        /// <summary>
        /// Zero means unset, so the slider's start x is captured on the first move.
        /// </summary>
        private float initialX;

        private ISwipeableButtonViewListener listener;

        public SwipeableButtonView(Context context) : base(context)
        {
            // -1 marks the style arguments as absent; init uses only the context.
            init(context, null, -1, -1);
        }

        public SwipeableButtonView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            init(context, attrs, -1, -1);
        }

        public SwipeableButtonView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            init(context, attrs, defStyleAttr, -1);
        }
        [TargetApi(Value = 21)]
        public SwipeableButtonView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            init(context, attrs, defStyleAttr, defStyleRes);
        }

        private void init(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        {
            // Not attached to this view here; OnAttachedToWindow adds it.
            container = (ViewGroup)LayoutInflater.From(context).Inflate(Resource.Layout.swipeable_button_view_layout, this, false);
            slidingView = container.FindViewById<View>(Resource.Id.swipeable_view);
            swipeTextView = container.FindViewById<SmartScalableTextView>(Resource.Id.swipe_text_view);

            this.SetOnTouchListener(this);
            FontsManager.Instance.overrideFont(this.swipeTextView, false);
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Removing first keeps the container as the only child when the view is attached
            // again.
            this.RemoveAllViews();
            var layoutParams = container.LayoutParameters;
            // Needs this view's LayoutParameters to be set before attach.
            layoutParams.Width = this.LayoutParameters.Width;
            layoutParams.Height = this.LayoutParameters.Height;
            container.LayoutParameters = layoutParams;
            this.AddView(container);
        }

        protected override void OnDetachedFromWindow()
        {
            this.RemoveAllViews();
            base.OnDetachedFromWindow();
        }

        public void SetListener(ISwipeableButtonViewListener listener)
        {
            this.listener = listener;
        }

        public void onResume()
        {
            // Resuming clears completion and the listener's answer, and ResetButton restarts the
            // hint loop.
            this.resumed = true;
            this.completed = false;
            this.allowCompleteSwipe = false;
            ResetButton();
        }

        public void onPause()
        {
            this.resumed = false;
        }

        private void setChecked(bool isChecked)
        {
            this.Activated = isChecked;
            refreshSwipeableViewColor();
        }

        private void refreshSwipeableViewColor()
        {
            swipeTextView.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Context, Activated ? Android.Resource.Color.White : Resource.Color.mainColor)));
        }

        private void handleSwipeComplete()
        {
            // A missing listener counts as a refusal, so an incomplete swipe is reset and reported
            // as canceled.
            this.allowCompleteSwipe = this.listener?.onInterceptSwipeComplete(this) ?? false;
            if (allowCompleteSwipe)
            {
                completed = true;
                listener?.onSwipeComplete(this);
            } else if (!completed)
            {
                ResetButton();
                listener?.onSwipeCanceled(this);
            }
        }

        /// <summary>
        /// One cycle waits 2700 ms, moves 25 dp right over 300 ms, waits 390 ms, moves back, waits
        /// 450 ms and then reposts itself, about 3.5 s per cycle. Sleeps run on a worker thread
        /// while view changes are posted to the UI thread. isAnimating keeps a single loop running,
        /// and each canAnimate check can end it.
        /// </summary>
        public async void AnimateSwipingView()
        {
            if (isAnimating || !canAnimate())
            {
                return;
            }
            isAnimating = true;
            int delayDuration = 3000;
            int animationDuration = 300;
            int moveByPixels = DpiToPixelConverter.Convert(25);
            await System.Threading.Tasks.Task.Run(() =>
            {
                //this method will wait till the animation is done
                Java.Lang.Thread.Sleep(delayDuration - animationDuration);
                if (!canAnimate())
                {
                    isAnimating = false;
                    return;
                }
                this.Post(() =>
                {
                    animate(moveByPixels, animationDuration);
                });
                Java.Lang.Thread.Sleep((int)(animationDuration * 1.3));
                if (!canAnimate())
                {
                    isAnimating = false;
                    return;
                }
                this.Post(() =>
                {
                    animate(moveByPixels * -1, animationDuration);
                });
                Java.Lang.Thread.Sleep((int)(animationDuration * 1.5));
                this.Post(() =>
                {
                    //recursive call to refresh animation
                    isAnimating = false;
                    AnimateSwipingView();
                });
            });
        }

        /// <summary>
        /// If the state changed before this posted call runs, the move is skipped and the loop flag
        /// is cleared.
        /// </summary>
        private void animate(int moveByPixels, int duation)
        {
            if (canAnimate())
            {
                this.slidingView.Animate().SetDuration(duation).TranslationXBy((float)moveByPixels);
            }
            else
            {
                isAnimating = false;
            }
        }

        private bool canAnimate()
        {
            return !isTouching && resumed && !completed;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    isTouching = true;
                    listener?.onSwipeStart(this);
                    return true;
                case MotionEventActions.Move:
                    moveAction(e);
                    return true;
                case MotionEventActions.Up:
                    isTouching = false;
                    if (!completed)
                    {
                        // Completes when the finger is within half a slider width of the right end
                        // and the slider has not passed that point. For example, width 1000 and
                        // slider 200 need finger x above 900 and slider x below 900, and the
                        // slider then snaps to 800.
                        if (e.GetX() + this.slidingView.MeasuredWidth / 2 > this.MeasuredWidth && this.slidingView.GetX() + this.slidingView.MeasuredWidth / 2 < this.MeasuredWidth)
                        {
                            slidingView.SetX(this.MeasuredWidth - this.slidingView.MeasuredWidth);
                            handleSwipeComplete();
                            return true;
                        }
                        else
                        {
                            if (!allowCompleteSwipe)
                            {
                                ResetButton();
                            }
                            listener?.onSwipeCanceled(this);
                        }
                        return true;
                    }

                    // After completion, a release is not consumed.
                    return false;
                case MotionEventActions.Cancel:
                    isTouching = false;
                    if (!completed)
                    {
                        if (!allowCompleteSwipe)
                        {
                            ResetButton();
                        }
                        listener?.onSwipeCanceled(this);
                    }
                    return false;
                default:
                    return false;
            }
        }
        private void moveAction(MotionEvent e)
        {
            if (completed)
            {
                return;
            }
            if (initialX == 0)
            {
                initialX = this.slidingView.GetX();
            }
            // The slider centres on the finger only while the finger is past initialX plus half a
            // slider and the slider stays inside the view. With slider 200, initialX 75 and width
            // 1000, finger x can range from 175 to 900, giving slider x = finger − 100.
            if (e.GetX() > this.initialX + slidingView.MeasuredWidth / 2 && e.GetX() + this.slidingView.MeasuredWidth / 2 < this.MeasuredWidth)
            {
                this.slidingView.SetX(e.GetX() - slidingView.MeasuredWidth / 2);
            }
            // Activation flips at 85% of the width: with width 1000, a slider right edge past 850
            // activates it and one below 850 clears it; exactly 850 keeps the current state.
            if (this.slidingView.GetX() + this.slidingView.MeasuredWidth > this.MeasuredWidth * 0.85)
            {
                setChecked(true);
            }
            else if (this.slidingView.GetX() + this.slidingView.MeasuredWidth < this.MeasuredWidth * 0.85)
            {
                setChecked(false);
            }
            // Dragging the finger back into the first half slider width snaps the slider home.
            if (e.GetX() < this.slidingView.MeasuredWidth / 2 && slidingView.GetX() > 0)
            {
                ResetButton();
            }
        }

        private void ResetButton()
        {
            // The home position is 25 dp from the left, the same distance the hint nudge moves.
            int measuredBarcodeMargin = DpiToPixelConverter.Convert(25);
            this.slidingView.SetX(measuredBarcodeMargin);
            setChecked(false);
            AnimateSwipingView();
        }

    }
}
