/*
 * Two keyboard visibility events: OnShow and OnHide.
 */
namespace com.mivalin.android.core.sdk
{
    public enum Keyboard 
    {
        OnShow,OnHide
    }
}
