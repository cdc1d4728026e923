/*
 * Supplies the Android Activity that is currently on top.
 */
using Android.App;

namespace com.mivalin.android.core.sdk
{
    public interface ITopActivity
    {
        Activity getTopActivity();
    }
}
