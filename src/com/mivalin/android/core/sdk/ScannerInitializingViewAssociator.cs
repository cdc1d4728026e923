using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics.Drawables.Shapes;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared;
using Java.Lang;
using Android.Graphics;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Responsible to display message view when the scanner loads for the first time
    /// </summary>
    public class ScannerInitializingViewAssociator
    {
        /// <summary>
        /// Kept so Remove can detach the label from the same container it was added to.
        /// </summary>
        private ViewGroup parent;
        private TextView initializingTextView;
        private CancellationTokenSource initilizingAnimationCancelToken;

        /// <summary>
        /// Adds the message view and cancellation token for the dots message 
        /// </summary>
        /// <param name="parent">the container of the scanner view</param>
        public void SetupInitializationView(ViewGroup parent)
        {
            if (parent == null)
            {
                return;
            }
            this.parent = parent;
            // The TextView is reused between setups, but it is added to the parent again each
            // time.
            if (initializingTextView == null)
            {
                initializingTextView = new TextView(parent.Context);
                FontsManager.Instance.overrideFont(initializingTextView, false);
            }
            string text = LanguageUtils.LocalizedString("initializing");
            initializingTextView.SetTextColor(Color.AntiqueWhite);
            initializingTextView.TextAlignment = TextAlignment.ViewStart;
            initializingTextView.Gravity = GravityFlags.Start;
            initializingTextView.SetTextSize(ComplexUnitType.Dip, 22);
            initializingTextView.SetMaxLines(1);
            // Width is measured with three dots plus 4 dp so the label does not grow or shift as
            // the dots change.
            RelativeLayout.LayoutParams textViewLayoutParams = new RelativeLayout.LayoutParams((int)initializingTextView.Paint.MeasureText(text + "...") + DpiToPixelConverter.Convert(4), WindowManagerLayoutParams.WrapContent);
            textViewLayoutParams.AddRule(LayoutRules.CenterInParent);
            initializingTextView.LayoutParameters = textViewLayoutParams;
            parent.AddView(initializingTextView);
            // A new token each setup; a token from a previous setup is not cancelled here.
            initilizingAnimationCancelToken = new CancellationTokenSource();
            animateText(initializingTextView, initilizingAnimationCancelToken, text);
        }

        /// <summary>
        /// Removes the initilizing view and cancells the dots animation
        /// </summary>
        public void Remove()
        {
            // Cancels the pending delay so the dot loop stops at its next step.
            initilizingAnimationCancelToken?.Cancel();
            if (parent != null && initializingTextView != null)
            {
                parent.RemoveView(initializingTextView);
                // The captured TextView in a running loop is unaffected by this null; only the
                // token stops the loop.
                initializingTextView = null;
            }
        }

        /// <summary>
        /// Animates the message with the increasing dots to show the scanner is loading
        /// </summary>
        /// <param name="textView">the TextView of the message</param>
        /// <param name="cancellationToken">the cancel token</param>
        /// <param name="text">the message text</param>
        /// <param name="index">the current index of dots</param>
        private void animateText(TextView textView, CancellationTokenSource cancellationToken, string text, int index = 0)
        {
            // The first entry uses two blank braille cells as padding, so the text keeps a width
            // with no dots showing.
            string[] dotsArr = { "\u2800\u2800", ".  ", ".. ", "..." };
            var currentText = text + dotsArr[index];
            // Each step waits 333 ms, so a full cycle of four states takes about 1.3 s.
            Task.Delay(TimeSpan.FromMilliseconds(333), cancellationToken.Token).ContinueWith((t) =>
            {
                if (t.IsCanceled || textView == null)
                {
                    return;
                }
                // The continuation runs off the UI thread, so the text update is posted to the
                // view.
                textView.Post(() => textView.Text = currentText);

                // Index cycles 0, 1, 2, 3 then back to 0; each step schedules the next one.
                animateText(textView, cancellationToken, text, (index + 1) < dotsArr.Length ? ++index : 0);
            });
        }
    }
}
