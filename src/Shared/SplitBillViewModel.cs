/*
 * Splits a bill. Split moves item quantity between the main order and the split part, done hands
 * off to payment options, and going back asks for confirmation once anything has been split.
 */
using MvvmCross.Commands;

namespace Shared
{
    public class SplitBillViewModel : BaseViewModel
    {
        #region split
        /// <summary>
        /// With fromMainOrder true, splittedQuantity drops by quanity only if it stays at or above
        /// zero; otherwise it rises only if it stays at or below quantity. Out-of-range moves are
        /// ignored, not clamped: with quantity 3 and split 2, a rise of 2 would give 4 and is
        /// skipped.
        /// </summary>
        public void Split(ScannedItem scannedItem, bool fromMainOrder, int quanity = 1)
        {
            if (fromMainOrder)
            {
                if (scannedItem.splittedQuantity - quanity >= 0)
                {
                    scannedItem.splittedQuantity -= quanity;
                }
            }
            else if (scannedItem.quantity >= scannedItem.splittedQuantity + quanity)
            {
                scannedItem.splittedQuantity += quanity;
            }
        }
        #endregion

        public void ExecuteDone()
        {
            SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption();
        }

        public void ExecuteGoBack()
        {
            if (shouldShowBackConfirmationPopup())
            {
                GoBackFromSplittingOrderSmartException exception = new GoBackFromSplittingOrderSmartException();
                LanguageUtils.LocalizedString("continueButton");

                // goBack receives the user's choice and navigates back only on confirm.
                SmartPopup.Instance.Confirm(exception, null, goBack);
            }
            else
            {
                goBack(true);
            }
        }

        private void goBack(bool confirm)
        {
            if (confirm)
            {
                SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack();
            }
        }

        /// <summary>
        /// Any item with a positive split quantity triggers the confirmation; an order with no
        /// split items goes back directly.
        /// </summary>
        private bool shouldShowBackConfirmationPopup()
        {
            foreach (ScannedItem item in GetSmartOrder().items)
            {
                if (item.splittedQuantity > 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
