/*
 * Swipe callbacks for SwipeableButtonView: start, cancel and complete. onInterceptSwipeComplete
 * also returns a bool to the view.
 */
namespace com.mivalin.android.core.sdk
{
    public interface ISwipeableButtonViewListener
    {
        void onSwipeStart(SwipeableButtonView view);
        void onSwipeCanceled(SwipeableButtonView view);
        bool onInterceptSwipeComplete(SwipeableButtonView view);
        void onSwipeComplete(SwipeableButtonView view);
    }
}
