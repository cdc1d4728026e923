/*
 * Shows the payment options screen with the base menu activity's nav bar and fonts. On back press
 * it asks the checkout navigator to go back before closing the activity.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using System;

namespace com.mivalin.android.core
{
    [Activity(Label = "PaymentOptionsView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PaymentOptionsView : MenuableActivity<PaymentOptionsViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            setNavBar();

            base.overrideFonts(false, null);
            
        }

        /// <summary>
        /// Once backPressed is set, later presses return before NavigateBack is called again.
        /// Finish then closes this activity.
        /// </summary>
        public override void OnBackPressed()
        {
            if (backPressed || !onInterceptBackNavigation())
            {
                return;
            }

            backPressed = true;

            SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack();
            Finish();
        }

        protected override void OnPause()
        {
            base.OnPause();
            GC.Collect();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_payment_options;
        }
    }
}
