/*
 * Implements ISmartAlertDialog by creating a new view object for each call and passing the
 * arguments to its Show method. Confirm and resetOrderPopup also pass the result of the
 * ShouldHideCancelOnConfirm hook. resetOrderPopup prefers a resolved IResetOrderView and falls
 * back to Confirm. ShowRate decides whether to show a rating screen at all: a manual request
 * always shows it, while an automatic one stops at the first failed gate and calls onDismiss.
 * showRate records in the application attributes that a rating was shown.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Shared;
using ZXing.Mobile;
using com.mivalin.android.core.sdk.API;
using System;
using System.Collections.Generic;
using System.Timers;
using MvvmCross;

using Android.Text;

namespace com.mivalin.android.core.sdk
{
    public class SmartAlertDialog : ISmartAlertDialog
    {
        public void Alert(SmartException exception, string messageParam = null, Action onDismiss = null, Action<Action> innerAction = null)
        {
            AlertView alertView = new AlertView();
            alertView.Show(exception, messageParam, onDismiss, innerAction);
        }

        public void Confirm(SmartException exception, string messageParam = null, Action<bool> completionHandler = null)
        {
            ConfirmView confirmView = new ConfirmView();
            // The hook receives the exception's message text, so a subclass can hide Cancel for
            // particular messages.
            confirmView.Show(exception, messageParam, completionHandler, ShouldHideCancelOnConfirm(exception.message));
        }
        public void resetOrderPopup(SmartException exception, string messageParam = null, Action<bool> completionHandler = null)
        {
            // When the resolver yields no reset-order view, the generic confirm dialog is used
            // with the same arguments.
            IResetOrderView resetOrderView = SmartResolver.GetInstance<IResetOrderView>();
            if(resetOrderView == null)
            {
                Confirm(exception, messageParam, completionHandler);
            }else
            {
                resetOrderView.Show(exception, messageParam, completionHandler, ShouldHideCancelOnConfirm(exception.message));
            }
        }

        /// <summary>
        /// Base behaviour never hides Cancel; override it to decide from the message text.
        /// </summary>
        protected virtual bool ShouldHideCancelOnConfirm(string text)
        {
            return false;
        }

        public void PromptPassword(SmartException exception, Action<bool, string> completionHandler)
        {
            PasswordPromptView passwordPromptView = new PasswordPromptView();
            passwordPromptView.Show(exception, completionHandler);
        }

        public void ShowBarcodeForOrderRecovery(string barcodeData, SmartException e)
        {
            OrderRecoveryView orderRecoveryView = new OrderRecoveryView();
            orderRecoveryView.Show(barcodeData, e);
        }

        public void showChangePasswordDialog(Action<ChangePasswordRequest, Action<bool>> saveAction, Action onDismiss)
        {
            ChangePasswordView changePasswordView = new ChangePasswordView();
            changePasswordView.Show(saveAction, onDismiss);
        }

        public void ShowItemInfoDialog(ScannedItem scannedItem)
        {
            ItemInfoView itemInfoView = new ItemInfoView();
            itemInfoView.Show(scannedItem);    
        }

        public void ShowRecommendedItemsPopup(List<GuessedItem> guessedItems)
        {
            RecommendedItemsView recommendedItemsView = new RecommendedItemsView();
            recommendedItemsView.Show(guessedItems);
        }

        public void ShowItemErrors(List<ItemErrorDto> itemErrors, Action onDismiss)
        {
            ItemErrorsView itemErrorsView = new ItemErrorsView();
            itemErrorsView.Show(itemErrors, onDismiss);
        }

        public void ShowLinkedItemPopup(Action<int> onConfirm, Action onCancel = null, Action onDismiss = null)
        {
            LinkedItemPopupView linkedItemPopupView = new LinkedItemPopupView();
            linkedItemPopupView.Show(onConfirm, onCancel, onDismiss);
        }

        public void ShowBluetoothDevicesPopup(Action<int> onConfirm, Action onDismiss, Action<Action> dismissInvoker = null, Action scanDevices = null)
        {
            BluetoothDevicesPopupView bluetoothDevicesPopupView = new BluetoothDevicesPopupView();
            bluetoothDevicesPopupView.Show(onConfirm, onDismiss, dismissInvoker);
        }

        public void ShowOverrideValidationPopup(List<ReasonType> reasons, EventHandler<ReasonType> overrideAction, Action onDismiss)
        {
            ValidationOverrideView validationOverrideView = new ValidationOverrideView();
            validationOverrideView.Show(reasons, overrideAction, onDismiss);
        }

        public void ShowPriceOverridePopup(ScannedItem item, Action<ScannedItem, double> approveAction, Action<bool> onDismiss = null)
        {
            PriceOverrideView priceOverrideView = new PriceOverrideView();
            priceOverrideView.Show(item, approveAction, onDismiss);
        }

        public void ShowChooseIpPopup(ChooseIpPrefs prefs, Action<string, int, bool> approveCallback, Action onDismiss)
        {
            ChooseIpView chooseIpView = new ChooseIpView();
            chooseIpView.Show(prefs, approveCallback, onDismiss);
        }

        /// <summary>
        /// Example: for an automatic request (isManualRequest false) where no rating was shown yet
        /// in this context, an order exists and the DONT_RATE "show" key is unset, the key reads as
        /// true, so showRate runs. Any failed gate calls onDismiss instead.
        /// </summary>
        public void ShowRate(bool isManualRequest, Action<double, string> approveAction, Action onDismiss)
        {    
            if (isManualRequest)
            {
                showRate(isManualRequest, approveAction, onDismiss);
            }
            else
            {
                // Limits automatic ratings to one per context, using the flag that showRate sets.
                if (SmartResolver.GetInstance<IApplicationLifecycleManager>().GetApplicationAttributes().didShowRatingScreenInCurrentContext)
                {
                    onDismiss?.Invoke();
                }
                else
                {
                    // An automatic rating needs a current order; with none, the dialog is skipped.
                    if (SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder() == null)
                    {
                        onDismiss?.Invoke();
                    }
                    else
                    {
                        // If the user opted out through the DONT_RATE preference, the method
                        // calls onDismiss and returns without showing the rating.
                        if(!global::Android.App.Application.Context.GetSharedPreferences("DONT_RATE", 0).GetBoolean("show", true))
                        {
                            onDismiss?.Invoke();
                            return;
                        }

                        // Reached only when every gate has passed. In the check above, mode 0
                        // opens the preferences privately, and a missing "show" key counts as
                        // true.
                        this.showRate(isManualRequest, approveAction, onDismiss);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the per-context flag before showing, for manual requests too, so later automatic
        /// requests in the same context are skipped.
        /// </summary>
        private void showRate(bool isManualRequest, Action<double, string> approveAction, Action onDismiss)
        {
            //Mark that we are about to show a rating screen
            SmartResolver.GetInstance<IApplicationLifecycleManager>().GetApplicationAttributes().didShowRatingScreenInCurrentContext = true;

            RateView rateView = new RateView();
            rateView.Show(isManualRequest, approveAction, onDismiss);

        }
        public void ShowEula(bool needsToApprive, Action onToggleChanged, Action<bool> onDismiss)
        {
            EulaAlertView eulaAlertView = new EulaAlertView();
            eulaAlertView.show(needsToApprive, onToggleChanged, onDismiss);
        }

        public IRecalculatePrompt getRecalculatePrompt()
        {
            // Returns a new prompt instance on each call.
            return new RecalculatePromptView();
        }
    }
}
