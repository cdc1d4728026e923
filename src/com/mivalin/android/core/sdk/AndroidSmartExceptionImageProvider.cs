/*
 * Picks the drawable shown for a SmartException. getImageByException first asks the inherited
 * shouldShowImage and shouldOverrideExceptionImage checks. When no override applies, it uses
 * handleDialogType, which maps the exception level to a built-in icon. Otherwise it looks up a
 * per-code drawable by name and falls back to the level icon if that lookup throws.
 */
using System;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Shared;
using Shared.MivaLin.Popups;
using static com.mivalin.android.core.sdk.API.IAndroidSmartExceptionImageProvider;

namespace com.mivalin.android.core.sdk
{
    public class AndroidSmartExceptionImageProvider : SmartExceptionImage, API.IAndroidSmartExceptionImageProvider
    {

        public virtual Drawable getImageByException(SmartException exception)
        {
            if (!shouldShowImage(exception.code))
            {
                return null;
            }
            if (!shouldOverrideExceptionImage(exception.code))
            {
                return handleDialogType(exception.level);
            }
            // Per-code resource name: code 42 gives exception_42_ic, looked up among the app
            // package's drawable resources.
            string drawableName = string.Format("exception_{0}_ic", exception.code);
            int resourceId = Android.App.Application.Context.Resources.GetIdentifier(drawableName, "drawable", Android.App.Application.Context.PackageName);
            // When no drawable has that name, GetIdentifier yields 0 and GetDrawable fails, so the
            // catch returns the level icon instead.
            try
            {
                return ContextCompat.GetDrawable(Android.App.Application.Context, resourceId);
            } catch (Exception)
            {
                return handleDialogType(exception.level);
            }
        }

        protected Drawable  handleDialogType(ExceptionLevel type)
        {
            int drawbale_type = 0;
            switch (type)
            {
                case ExceptionLevel.Error:
                    drawbale_type = Resource.Drawable.dialog_error;
                    break;
                case ExceptionLevel.Info:
                    drawbale_type = Resource.Drawable.info;
                    break;
                case ExceptionLevel.Warning:
                    drawbale_type = Resource.Drawable.warning;
                    break;
                case ExceptionLevel.Approve:
                    drawbale_type = Resource.Drawable.ok_cancel;
                    break;

            }

            return ContextCompat.GetDrawable(Android.App.Application.Context, drawbale_type);
        }
    }
}
