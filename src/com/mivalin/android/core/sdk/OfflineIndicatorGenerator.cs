/*
 * Builds and controls a localized offline-mode label. generateOfflineIndicatorTextView creates a
 * top-aligned, horizontally centered TextView that starts fully transparent; show and hide fade it
 * over 250 ms, and remove detaches it from its parent. All three share the one stored view, so
 * they do nothing before a view is generated or after remove.
 */
using Android.Content;
using Android.Graphics.Drawables.Shapes;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core.sdk
{

    public class OfflineIndicatorGenerator
    {
        private TextView offlineIndicatorTextView;

        public TextView generateOfflineIndicatorTextView(Context context)
        {
            // Each call replaces the stored view, so later show, hide and remove act only on the
            // newest one.
            this.offlineIndicatorTextView = new TextView(context);
            this.offlineIndicatorTextView.Text = LanguageUtils.LocalizedString("offlineModeDetectionText");
            RelativeLayout.LayoutParams offlineLay = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            this.offlineIndicatorTextView.TextAlignment = TextAlignment.Center;
            offlineLay.AddRule(LayoutRules.CenterHorizontal);
            offlineLay.AddRule(LayoutRules.AlignParentTop);
            this.offlineIndicatorTextView.SetPadding(0, 30, 0, 0);
            this.offlineIndicatorTextView.LayoutParameters = offlineLay;
            // Starts invisible but still takes its place in the layout; show fades it in.
            this.offlineIndicatorTextView.Alpha = 0;
            return offlineIndicatorTextView;
        }

        public void show()
        {
            offlineIndicatorTextView?.Animate().SetDuration(250).Alpha(1);
        }

        public void hide()
        {
            offlineIndicatorTextView?.Animate().SetDuration(250).Alpha(0);
        }

        public void remove()
        {
            if (offlineIndicatorTextView == null)
            {
                return;
            }
            if (offlineIndicatorTextView.Parent is ViewGroup parentViewGroup)
            {
                parentViewGroup.RemoveView(offlineIndicatorTextView);
            }
            offlineIndicatorTextView = null;
        }
    }
}
