/*
 * View model that tracks the current order's id and the invoice file and image fetched for it.
 * OnViewCreate records the id, and it must run before GetInvoiceFile or GetInvoiceImage, because
 * both parse that id back into a long. Each fetch resolves an action handler, gives it a callback
 * that stores the returned bytes, and runs it through the base helper. Setting InvoiceFile or
 * InvoiceImage raises a property change so bound views update. The remaining methods supply
 * localized share text, the checkout menu and a rate-popup flag from configuration.
 */
using System.Collections.Generic;

namespace Shared
{
    public class OkStatusViewModel: MenuViewModel
    {
        private byte[] _invoiceFile;
        private byte[] _invoiceImage;

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            // Stores the order id as a string. The invoice methods call long.Parse on it, so it
            // must be set before either of them runs.
            this._orderId = this.GetSmartOrder().id.ToString();
        }

        public byte[] InvoiceFile
        {
            get { return _invoiceFile; }
            set
            {
                _invoiceFile = value;
                // Raises a change notification so a bound view can react when the downloaded bytes
                // arrive.
                this.RaisePropertyChanged(() => InvoiceFile);
            }
        }

        public byte[] InvoiceImage
        {
            get { return _invoiceImage; }
            set
            {
                _invoiceImage = value;
                // Same notification pattern as InvoiceFile, for the image bytes.
                this.RaisePropertyChanged(() => InvoiceImage);
            }
        }

        public void restartFromSplashScreen()
        {
            SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
        }

        public void GetInvoiceFile()
        {
            IGetInvoiceFileActionHandler actionHandler = SmartResolver.GetInstance<IGetInvoiceFileActionHandler>();
            // The callback assigns InvoiceFile, which raises the change notification; if the
            // handler never calls back, the property stays as it was.
            actionHandler.initialize(long.Parse(_orderId), (byteContent) =>
            {
                this.InvoiceFile = byteContent;
            });
            this.ExecuteActionHandlerAsync(actionHandler, showHud: true);
        }

        public void GetInvoiceImage()
        {
            IGetInvoiceImageActionHandler actionHandler = SmartResolver.GetInstance<IGetInvoiceImageActionHandler>();
            // Same flow as GetInvoiceFile, but the callback fills InvoiceImage.
            actionHandler.initialize(long.Parse(_orderId), (byteContent) =>
            {
                this.InvoiceImage = byteContent;
            });
            this.ExecuteActionHandlerAsync(actionHandler, showHud: true);
        }

		public override List<MenuComponent> getMenuComponents()
        {
			// Returns the inherited checkout component list without change.
			return checkoutComponets;
        }

        public string getShareTitle()
        {
            return LanguageUtils.LocalizedString("invoice");
        }

        public string getShareSubject()
        {
            // Localized "invoice" text, a space, then OrderId; for an order id of 42 this gives
            // "<invoice text> 42".
            return LanguageUtils.LocalizedString("invoice") + " " + this.OrderId;
        }

        public string getShareContent()
        {
            return LanguageUtils.LocalizedString("invoiceShareExtraText");
        }

        public bool shoudShowRatePopup()
        {
            // Read straight from the user-flow section of the app configuration on each call.
            return this.GetAppConfiguration().userFlowConfiguration.shouldPresentRatePopup;
        }
    }
}
