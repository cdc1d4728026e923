/*
 * A single shared SmartPopup passes every alert, confirm and custom popup request to the
 * ISmartAlertDialog given to Initialize. Nearly every method hands its arguments over unchanged.
 * The exceptions are PromptPassword, which may first overwrite the exception's message, and the
 * warning Alert, which routes through the exception Alert. Initialize has to run before any other
 * call, because dialog is used without a null check and would otherwise throw a
 * NullReferenceException.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    /// <summary>
    /// One door to the platform's alert dialog, set once at setup through Initialize; each call is
    /// passed on to it.
    /// </summary>
    public class SmartPopup
    {
        /// <summary>
        /// Created once when the type is first used; the private constructor keeps it the only
        /// instance.
        /// </summary>
        public static SmartPopup Instance { get; } = new SmartPopup();

        /// <summary>
        /// Null until Initialize runs; a later Initialize call replaces it for all callers of
        /// Instance.
        /// </summary>
        private ISmartAlertDialog dialog;

        private SmartPopup() { }

        public void Initialize(ISmartAlertDialog dialog)
        {
            this.dialog = dialog;
        }

        /// <summary>
        /// barcode fills the message's placeholder; okCallback runs when the alert is dismissed.
        /// </summary>
        public void Alert(SmartException smartException, string barcode = null, Action okCallback = null, Action<Action> innerAction = null)
        {
            // No barcode substitution or callback wrapping happens here; the dialog implementation
            // does all of it.
            dialog.Alert(smartException, barcode, okCallback, innerAction);
        }

        /// <summary>
        /// A warning's alert is dismissed by cancelling it, so its callback is named for that.
        /// </summary>
        public void Alert(SmartWarning smartWarning, Action cancelAction)
        {
            // Compiles only because SmartWarning is usable as a SmartException; it goes out with
            // no barcode and no innerAction, and cancelAction runs in the okCallback slot.
            Alert(smartWarning, null, okCallback: cancelAction);
        }

        public void Confirm(SmartException exception, string messageParam = null, Action<bool> completionHandler = null)
        {
            dialog.Confirm(exception, messageParam, completionHandler);
        }

        /// <summary>
        /// title heads the prompt when the exception has no title text of its own.
        /// </summary>
        public void PromptPassword(string title, SmartException exception, Action<bool, string> completionHandler)
        {
            // The title is used when the message is null or empty, or when it still reads "Title_"
            // plus the code, e.g. code 42 with message "Title_42".
            if (string.IsNullOrEmpty(exception.message) || exception.message == "Title_" + exception.code)
            {
                // This changes the caller's exception object itself, so that object keeps the
                // title after the prompt.
                exception.message = title;
            }
            dialog.PromptPassword(exception, completionHandler);
        }

        public void ShowRate(bool isManualRequest, Action<double, string> approveAction, Action onDismiss = null)
        {
            dialog.ShowRate(isManualRequest, approveAction, onDismiss);
        }

        public void ShowEula(bool needsToApprove, Action onToggleChanged, Action<bool> onDismiss)
        {
            dialog.ShowEula(needsToApprove, onToggleChanged, onDismiss);
        }

        public void ShowItemErrors(List<ItemErrorDto> itemErrors, Action onDismiss)
        {
            dialog.ShowItemErrors(itemErrors, onDismiss);
        }

        public void ShowBluetoothDevicesPopup(Action<int> onConfirm, Action onDismiss = null, Action<Action> dismissInvoker = null, Action scanDevices = null)
        {
            dialog.ShowBluetoothDevicesPopup(onConfirm, onDismiss, dismissInvoker, scanDevices);
        }

        public void showChangePasswordDialog(Action<ChangePasswordRequest, Action<bool>> saveAction, Action onDismiss = null)
        {
            dialog.showChangePasswordDialog(saveAction, onDismiss);
        }

        public void ShowItemInfoDialog(ScannedItem scannedItem)
        {
            dialog.ShowItemInfoDialog(scannedItem);
        }

        public void ShowBarcodeForOrderRecovery(string barcodeData, SmartException e)
        {
            dialog.ShowBarcodeForOrderRecovery(barcodeData, e);
        }

        public void ShowLinkedItemPopup(Action<int> onConfirm, Action onCancel = null, Action onDismiss = null)
        {
            dialog.ShowLinkedItemPopup(onConfirm, onCancel, onDismiss);
        }

        public void ShowPriceOverridePopup(ScannedItem item, Action<ScannedItem, double> approveAction, Action<bool> onDismiss = null)
        {
            dialog.ShowPriceOverridePopup(item, approveAction, onDismiss);
        }

        /// <summary>
        /// Public name ShowChooseIp maps to the dialog's ShowChooseIpPopup, with the same
        /// arguments.
        /// </summary>
        public void ShowChooseIp(ChooseIpPrefs prefs, Action<string, int, bool> approveCallback, Action onDismiss = null)
        {
            dialog.ShowChooseIpPopup(prefs, approveCallback, onDismiss);
        }

        public IRecalculatePrompt getRecalculatePrompt()
        {
            // Returns the dialog's own prompt object, not a wrapper.
            return dialog.getRecalculatePrompt();
        }
    }
}
