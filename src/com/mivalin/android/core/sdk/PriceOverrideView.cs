/*
 * Shows a dialog for overriding a scanned item's unit price over the current top activity. It
 * shows the current price and parses the entered text with SmartCurrency.SmartDecimalParse. A
 * value above zero is passed to approveAction as a double before the dialog closes. Every
 * dismissal resumes the scanner and reports through onDismiss whether a price was approved. The
 * views and fonts are set up on the calling thread, and the dialog is built and its listeners
 * attached on the UI thread.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Shared;
using Convert = System.Convert;
using Shared.MivaLin.Views.Converters;


namespace com.mivalin.android.core.sdk
{
    public class PriceOverrideView
    {
        public void Show(ScannedItem item, Action<ScannedItem, double> approveAction, Action<bool> onDismiss)
        {
            var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            int res = Resource.Layout.custom_dialog_override_price;
            View contentView = act.LayoutInflater.Inflate(res, null);

            SmartScalableTextView titleTextView = contentView.FindViewById<SmartScalableTextView>(Resource.Id.priceOverrideTitleTextView);
            SmartScalableTextView currentPriceTitleTextView = contentView.FindViewById<SmartScalableTextView>(Resource.Id.currentPriceTitleTextView);
            SmartCurrencyTextView currentPriceValueTextView = contentView.FindViewById<SmartCurrencyTextView>(Resource.Id.currentPriceValueTextView);
            SmartScalableTextView newPriceTitleTextView = contentView.FindViewById<SmartScalableTextView>(Resource.Id.newPriceTitleTextView);
            EditText newPriceValueEditText = contentView.FindViewById<EditText>(Resource.Id.newPriceValueEditText);
            Button confirmButton = contentView.FindViewById<Button>(Resource.Id.confirmButton);
            Button cancelButton = contentView.FindViewById<Button>(Resource.Id.cancelButton);

            //set fonts
            var regularFontViews = new List<View>
            {
                currentPriceTitleTextView,
                newPriceTitleTextView,
                newPriceValueEditText,
                confirmButton,
                cancelButton,
            };
            
            // The two groups are passed to overrideFonts with different flags, so moving a view
            // between lists changes its font.
            var lightFontViews = new List<View>
            {
                titleTextView,
                currentPriceValueTextView,
            };
            FontsManager.Instance.overrideFonts(lightFontViews, true);
            FontsManager.Instance.overrideFonts(regularFontViews, false);

            // Only the current price is filled in; the new-price field starts as the layout
            // defines it.
            currentPriceValueTextView.Money = item.unitPrice;
            

            act.RunOnUiThread(() =>
            {
                AlertDialog dialog = VersionCheck.GetBuilder(act);
                // Local to each Show call. The confirm and dismiss closures share it, and that is
                // how the dismiss listener knows the outcome.
                bool didConfirm = false;  
                confirmButton.SetOnClickListener(new OnClickListener(() =>
                {
                    decimal parsedPrice = SmartCurrency.SmartDecimalParse(newPriceValueEditText.Text);
                    // Any result not above zero skips approveAction, but the dialog still closes
                    // and reports false. "12.5" calls approveAction(item, 12.5) and reports true.
                    if (parsedPrice > 0)
                    {
                        didConfirm = true;
                        // Invoked without a null check, unlike onDismiss, so callers must pass an
                        // approveAction.
                        approveAction(item, Convert.ToDouble(parsedPrice));
                    }
                    // Dismissing after setting the flag lets the dismiss listener report true for
                    // an approved price.
                    dialog.Dismiss();
                }));
                cancelButton.SetOnClickListener(new OnClickListener(() => { dialog.Dismiss(); }));
                dialog.SetCanceledOnTouchOutside(false);
                // Resumes the scanner and reports the outcome on every dismissal.
                dialog.SetOnDismissListener(new DialogOnDismissListener(() =>
                {
                    SmartResolver.GetInstance<IScannerManager>().Resume(false);
                    onDismiss?.Invoke(didConfirm);
                    // Resetting means a later dismissal of the same dialog reports false.
                    didConfirm = false;
                }));
                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                contentView.LayoutDirection = LayoutDirection.Locale;
                dialog.SetView(contentView);
                // A finishing activity gets no dialog, so neither the scanner resume nor onDismiss
                // runs.
                if (!act.IsFinishing)
                {
                    dialog.Show();
                }
            });
        }
    }
}
