/*
 * A square floating button, pinned to the bottom-left of a RelativeLayout parent, that opens the
 * manual barcode popup. Initialize inflates its content and hands click handling to a new
 * ManualBarcodeView, which receives the show, dismiss, confirm and department callbacks; Remove
 * detaches the button from its parent.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using com.mivalin.devices.api;
using System;
using Shared;
using Resource = Com.Mivalin.Android.Core.Sdk.Resource;

namespace com.mivalin.android.core.sdk.controls.manualBarcode
{
    public class ManualBarcodeButton : LinearLayout, IManualBarcodeButton
    {
        /// <summary>
        /// Uses the resolver's current top activity as Context; initailizeLayout later casts
        /// Context to Activity to inflate, so this must be an Activity.
        /// </summary>
        public ManualBarcodeButton() : base(SmartResolver.GetInstance<ITopActivity>().getTopActivity())
        {
        }

        protected ManualBarcodeButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void Initialize(Action onShow, Action<bool> onDismiss, Action<SmartBarcode> onConfirm, DepartmentItemAction departmentItemActions)
        {
            initailizeLayout();

            var manualBarcodeView = new ManualBarcodeView(this.Context, onShow, onDismiss, onConfirm, departmentItemActions);

            this.SetOnClickListener(manualBarcodeView);
        }

        private void initailizeLayout()
        {
            // Setting component's position and size
            int dimen = DpiToPixelConverter.Convert(50);

            RelativeLayout.LayoutParams relativeParams = new RelativeLayout.LayoutParams(dimen, dimen);

            relativeParams.AddRule(LayoutRules.AlignParentBottom);
            relativeParams.AddRule(LayoutRules.AlignParentLeft);

            // Margins are raw pixels, unlike the dp-converted size, so the spacing changes with
            // screen density; TranslationY lifts the button a further 25 px.
            relativeParams.SetMargins(25, 0, 0, 25);

            // Create the layout and add it to the parent layout
            Activity activity = Context as Activity;

            LinearLayout innerLayout = (LinearLayout)activity.LayoutInflater.Inflate(Resource.Layout.ManualBarcodeButton, null);

            innerLayout.SetBackgroundResource(Resource.Drawable.manual_barcode_background);
            this.AddView(innerLayout);

            TranslationY = -25;
            LayoutParameters = relativeParams;
        }

        public void Remove()
        {
            (this.Parent as ViewGroup)?.RemoveView(this);
        }
    }
}
