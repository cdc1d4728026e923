/*
 * Abstracts the dialogs the shared code raises. Most methods take a SmartException plus callbacks,
 * and every method but getRecalculatePrompt returns void, so answers such as a confirmation bool
 * or an entered string come back only through those callbacks.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public interface ISmartAlertDialog
    {
        /// <summary>
        /// Every parameter after the exception defaults to null; innerAction is handed an Action as
        /// its argument.
        /// </summary>
        void Alert(SmartException exception, string messageParam = null, Action onDismiss = null, Action<Action> innerAction = null);
        void Confirm(SmartException exception, string messageParam = null, Action<bool> completionHandler = null);

        void resetOrderPopup(SmartException exception, string messageParam = null, Action<bool> completionHandler = null);
        /// <summary>
        /// completionHandler receives a bool together with a string and, unlike in Alert and
        /// Confirm, is required.
        /// </summary>
        void PromptPassword(SmartException exception, Action<bool, string> completionHandler);
        void ShowBarcodeForOrderRecovery(string barcodeData, SmartException e);
        void showChangePasswordDialog(Action<ChangePasswordRequest, Action<bool>> saveAction, Action onDismiss);
        void ShowItemInfoDialog(ScannedItem scannedItem);
        void ShowRecommendedItemsPopup(List<GuessedItem> guessedItems);
        /// <summary>
        /// Despite its name, guessedItems is a list of ReasonType; overrideAction is an
        /// EventHandler raised with a ReasonType.
        /// </summary>
        void ShowOverrideValidationPopup(List<ReasonType> guessedItems, EventHandler<ReasonType> overrideAction, Action onDismiss);
        void ShowPriceOverridePopup(ScannedItem item, Action<ScannedItem, double> approveAction, Action<bool> onDismiss = null);
        void ShowRate(bool isManualRequest, Action<double, string> approveAction, Action onDismiss);
        void ShowItemErrors(List<ItemErrorDto> itemErrors, Action onDismiss);
        void ShowLinkedItemPopup(Action<int> onConfirm, Action onCancel = null, Action onDismiss = null);
        void ShowBluetoothDevicesPopup(Action<int> onConfirm, Action onDismiss = null, Action<Action> dismissInvoker = null, Action scanDevices = null);
        void ShowChooseIpPopup(ChooseIpPrefs prefs, Action<string, int, bool> approveCallback, Action onDismiss);
        void ShowEula(bool needsToApprove, Action onToggleChanged, Action<bool> onDismiss);
        /// <summary>
        /// The only member that returns a value instead of taking callbacks.
        /// </summary>
        IRecalculatePrompt getRecalculatePrompt();
    }
}
