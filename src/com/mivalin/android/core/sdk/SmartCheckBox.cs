/*
 * Check box that tints its button with one color: the checkBoxColor attribute from XML, or the
 * mainColor resource when the attribute is absent or the view is created from code. Both
 * constructors set the color before initialize applies it, using the native tint list when
 * VersionCheck reports an SDK above Lollipop and the support-library compat call otherwise.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Widget;

namespace com.mivalin.android.core.sdk
{
    public class SmartCheckBox : CheckBox
    {

        Android.Graphics.Color checkBoxColor;

        public SmartCheckBox(Context context) : base(context)
        {
            checkBoxColor = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(context, Resource.Color.mainColor));
            initialize();
        }

        public SmartCheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TypedArray a = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartCheckBox, 0, 0);
            try
            {
                checkBoxColor = a.GetColor(Resource.Styleable.SmartCheckBox_checkBoxColor, Android.Support.V4.Content.ContextCompat.GetColor(context, Resource.Color.mainColor));
            }
            finally
            {
                // Recycled in finally so the typed array is released even if reading the color
                // throws.
                a.Recycle();
            }

            initialize();
        }

        private void initialize()
        {
            if (VersionCheck.IsVersionSdkAbove(BuildVersionCodes.Lollipop))
            {
                this.ButtonTintList = Android.Content.Res.ColorStateList.ValueOf(checkBoxColor);
            }
            else
            {
                CompoundButtonCompat.SetButtonTintList(this, Android.Content.Res.ColorStateList.ValueOf(checkBoxColor));
            }
        }
    }
}
