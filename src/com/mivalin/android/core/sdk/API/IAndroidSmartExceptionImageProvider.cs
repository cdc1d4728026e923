/*
 * Android specialization of ISmartExceptionImage that returns a Drawable to show for a given
 * SmartException.
 */
using Android.Graphics.Drawables;
using Shared;
using Shared.MivaLin.Popups;

namespace com.mivalin.android.core.sdk.API
{
    public interface IAndroidSmartExceptionImageProvider : ISmartExceptionImage
    {
        Drawable getImageByException(SmartException exception);
    }
}
