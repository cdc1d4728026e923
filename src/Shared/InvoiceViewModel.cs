/*
 * Drives an invoice screen that downloads the selected order's invoice as an image or as a file,
 * in either its regular or its retailer-ticket form, into a shared inspector resolved in
 * OnViewCreate. Each get method picks a handler from the ticket flag and stores the received bytes
 * through a callback. On failure it clears those bytes and calls handleOutcome, passing itself in
 * as the reload so that a fallback to the regular invoice repeats the same kind of download. The
 * initialInvoiceDownloadSuccess flag, saved and restored through the attribute mediator, decides
 * whether the switch is enabled and whether a failure retries or leaves the screen.
 */
using System;
namespace Shared
{
    public class InvoiceViewModel : BaseViewModel
    {
        private static readonly string INITIAL_DOWNLOAD_SUCCESS_ATTR = "initialDownloadSuccess";

        /// <summary>
        /// Becomes true at the first successful download; until then a failure either falls back to
        /// the regular invoice or navigates back.
        /// </summary>
        private bool initialInvoiceDownloadSuccess;
        public ISelectedHistoricalOrderModelInspector historicalOrdersModelInspector { get; private set; }

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            // Every other method uses this inspector, so OnViewCreate must run before any of them;
            // Initialize runs only when IsInitialized reports false.
            this.historicalOrdersModelInspector = SmartResolver.GetInstance<ISelectedHistoricalOrderModelInspector>();

            if(!this.historicalOrdersModelInspector.IsInitialized())
            {
                this.historicalOrdersModelInspector.Initialize();
            }
        }

        public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.WriteViewModelAttributes(viewModelAttributesMediator);

            viewModelAttributesMediator.PutBoolean(INITIAL_DOWNLOAD_SUCCESS_ATTR, this.initialInvoiceDownloadSuccess);
        }

        public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.ReadViewModelAttributes(viewModelAttributesMediator);

            // Defaults to false when nothing was saved, so a restored screen without saved state
            // behaves like a first load.
            this.initialInvoiceDownloadSuccess = viewModelAttributesMediator.GetBoolean(INITIAL_DOWNLOAD_SUCCESS_ATTR, false);
        }

        public void GoBack()
        {
            this.historicalOrdersModelInspector.Clear();
            SmartNavigator.Instance.Navigate<HistoricalTransactionsViewModel>();
        }

        public void GetInvoiceImage(bool useRetailerTicket,System.Action completion=null)
        {
            // Set before the download so that handleOutcome can tell, on failure, which kind of
            // invoice was being fetched.
            this.historicalOrdersModelInspector.UsingRegularInvoice = !useRetailerTicket;

            IGetInvoiceActionHandlerBase handler;
            if (useRetailerTicket)
            {
                handler = SmartResolver.GetInstance<IGetExternalInvoiceImageActionHandler>();
            }
            else
            {
                handler = SmartResolver.GetInstance<IGetInvoiceImageActionHandler>();
            }

            // The bytes go straight into the inspector; here completion is only passed on to
            // handleOutcome for a reload after failure, and is not run on success.
            handler.initialize(this.historicalOrdersModelInspector.OrderId, (byteContent) =>
            {
                this.historicalOrdersModelInspector.InvoiceImage = byteContent;
            });

            this.ExecuteActionHandlerAsync(handler, showHud: true, completion: (outcome) =>
            {
                if(ActionHandlerOutcome.Success == outcome)
                {
                    // Only the first success turns the switch on; later successes leave it as
                    // handleOutcome last set it.
                    if(!this.initialInvoiceDownloadSuccess)
                    {
                        this.historicalOrdersModelInspector.SwitchInvoiceEnabled = true;
                    }
                    this.initialInvoiceDownloadSuccess = true;
                }
                else
                {
                    //Clean previous byte image in case of error
                    this.historicalOrdersModelInspector.InvoiceImage = new byte[0];
                    // Passing this method as the reload means a fallback fetches an image again,
                    // just as GetInvoiceFile passes itself to fetch a file.
                    this.handleOutcome(outcome, this.GetInvoiceImage, completion);
                }
            });
        }

        public void GetInvoiceFile(bool useRetailerTicket, System.Action completion = null)
        {
            this.historicalOrdersModelInspector.UsingRegularInvoice = !useRetailerTicket;

            IGetInvoiceActionHandlerBase handler;
            if (useRetailerTicket)
            {
                handler = SmartResolver.GetInstance<IGetExternalInvoiceFileActionHandler>();
            }
            else
            {
                handler = SmartResolver.GetInstance<IGetInvoiceFileActionHandler>();
            }

            handler.initialize(this.historicalOrdersModelInspector.OrderId, (byteContent) =>
            {
                this.historicalOrdersModelInspector.InvoiceFile = byteContent;
                // In the file flow completion runs from the content callback once bytes arrive,
                // not from the outcome callback.
                completion?.Invoke();
            });

            this.ExecuteActionHandlerAsync(handler, showHud: true, completion: (outcome) =>
            {
                if(ActionHandlerOutcome.Success == outcome)
                {
                    if(!this.initialInvoiceDownloadSuccess)
                    {
                        this.historicalOrdersModelInspector.SwitchInvoiceEnabled = true;
                    }
                    this.initialInvoiceDownloadSuccess = true;
                }
                else
                {
                    //Clean previous byte content in case of error
                    this.historicalOrdersModelInspector.InvoiceFile = new byte[0];
                    this.handleOutcome(outcome, this.GetInvoiceFile, completion);
                }
            });
        }

        /// <summary>
        /// Lets a caller report that a downloaded file could not be loaded; it is handled like a
        /// Failed outcome of a file download, with no completion.
        /// </summary>
        public void invoiceFileLoadFailed()
        {
            this.handleOutcome(ActionHandlerOutcome.Failed, this.GetInvoiceFile, null);
        }

        void handleOutcome(ActionHandlerOutcome outcome, Action<bool, Action> reloadInvoice,Action completion)
        {
            // Picks the alert: Offline gives a timeout error even for retailer tickets, a
            // retailer-ticket failure gives a not-found error, and anything else gives the generic
            // download failure.
            SmartException exception = new InvoiceDownloadFailedSmartException();
            if(ActionHandlerOutcome.Offline == outcome)
            {
                exception = new TimeOutSmartException();
            }
            else if(!this.historicalOrdersModelInspector.UsingRegularInvoice)
            {
                exception = new MetroInvoiceNotFoundSmartException();
            }

            // Worked case: the first retailer-ticket image fails with Failed, so
            // UsingRegularInvoice becomes true, the switch is disabled and GetInvoiceImage(false)
            // fetches the regular one with no alert. If that also fails, UsingRegularInvoice is
            // true, this branch is skipped, the alert appears, and closing it calls GoBack because
            // nothing has succeeded.
            if(!this.initialInvoiceDownloadSuccess && !this.historicalOrdersModelInspector.UsingRegularInvoice)
            {
                //switch to regular invoice let's load it
                this.historicalOrdersModelInspector.UsingRegularInvoice = true;

                // For a NetworkSmartException the flag is still switched to regular, but there is
                // no reload and no alert.
                if(exception is NetworkSmartException)
                {
                    return;
                }

                //disable the switch unless we are able to load the regular one
                exception = null;
                this.historicalOrdersModelInspector.SwitchInvoiceEnabled = false;

                reloadInvoice(false,completion);
                return;
            }

            // What happens after the alert is dismissed depends on earlier success: with one, the
            // regular invoice may be reloaded; with none, the screen is left through GoBack.
            SmartPopup.Instance.Alert(exception, null, ()=>
            {
                if(this.initialInvoiceDownloadSuccess)
                {
                    //to prevent to retry 
                    lastOperationOffline = false;

                    // Captured before the flag is forced to true; when the failed attempt was
                    // already the regular invoice, no reload follows.
                    bool metroPreviouslyFailed = this.historicalOrdersModelInspector.UsingRegularInvoice; 

                    if(!this.historicalOrdersModelInspector.UsingRegularInvoice)
                    {
                        this.historicalOrdersModelInspector.UsingRegularInvoice = true;
                    }

                    if(exception is NetworkSmartException)
                    {
                        return;
                    }

                    if(metroPreviouslyFailed)
                    {
                        return;
                    }

                    //disable the switch unless we are able to load the regular one
                    this.historicalOrdersModelInspector.SwitchInvoiceEnabled = false;

                    // Reached only when a retailer-ticket download fails after an earlier success
                    // with a non-network error: the switch stays disabled until the regular
                    // invoice is fetched again.
                    reloadInvoice(false ,completion);
                }
                else
                {
                    this.GoBack();
                }
            }, null);
        }

		public string getShareTitle()
        {
            return LanguageUtils.LocalizedString("invoice");
        }

        public string getShareSubject()
        {
            // For example, the localized word for invoice, a space, then the order id.
            return string.Format("{0} {1}", LanguageUtils.LocalizedString("invoice"),this.historicalOrdersModelInspector.OrderId);
        }

		public string getShareContent()
		{
			return LanguageUtils.LocalizedString("invoiceShareExtraText");
		}
    }
}
