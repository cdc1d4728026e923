/*
 * Adds a scanned barcode with a quantity to an order. Initialize stores the request data and
 * callback, chooses the endpoint by the current user's admin status, and creates the linked-item
 * converter. Execute sends a ScanItemRequest through GeneralAsyncLoad. On success the inherited
 * helpers convert the response into a SmartOrder and Shopper. ReportWarning is overridden so that
 * a linked-item warning carries the converted linked items instead of surfacing as a plain
 * warning.
 */
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.ServiceAgent;
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Model;

namespace MivaLin.ServiceAgent
{
    public class AddScannedItemServiceAgent : ChangeOrderServiceAgentBase<AddScannedItemResponse>, IAddScannedItemServiceAgent
    {
        private long orderId;

        private string barcode;

        private BarcodeEntryMethod entryMethod;

        private int quantity;

        private string url;

        /// <summary>
        /// Created in Initialize. Only ReportWarning uses it, to convert response.linkedItems.
        /// </summary>
        private LinkedItemConverter linkedItemConverter;

        public void Initialize(long orderId,
                               string barcode,
                               BarcodeEntryMethod entryMethod,
                               int quantity,
                               Action<SmartOrder, Shopper> callbackAction)
        {
            this.orderId = orderId;
            this.barcode = barcode;
            this.entryMethod = entryMethod;
            this.quantity = quantity;
            this.callbackAction = callbackAction;
            // The URL is fixed when Initialize runs. If the user's admin status changes before
            // Execute, the stored URL is still sent.
            this.url = getUrl();
            this.linkedItemConverter = new LinkedItemConverter();
        }

        /// <summary>
        /// Returns the admin add-item URL only when IsAdmin() is true, and the regular URL
        /// otherwise. Both services are resolved on each call.
        /// </summary>
        private string getUrl()
        {
            var userService = SmartResolver.GetInstance<IUserLifecycleManager>();
            var urlProvider = SmartResolver.GetInstance<IServiceUrlProvider>();

            if (!userService.IsAdmin())
            {
                return urlProvider.GetAddItemToOrderFullURL();
            }
            else
            {
                return urlProvider.GetAddItemToOrderFullURLAdmin();
            }
        }

        public async Task Execute()
        {
            var convertedEntryMethod = new BarcodeEntryMethodConverter().Convert(entryMethod);

            var body = new ScanItemRequest(orderId,
                                           barcode,
                                           convertedEntryMethod,
                                           quantity);

            var httpParameters = new HttpClientParameters(url, body);
            await GeneralAsyncLoad(httpParameters, successCallback);
        }

        /// <summary>
        /// A null callbackAction skips conversion entirely, because null-conditional invoke
        /// evaluates no arguments when the target is null.
        /// </summary>
        private void successCallback(AddScannedItemResponse response)
        {
            callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
        }

        /// <summary>
        /// A warning is upgraded only when all three checks pass: the code is LINKED_ITEM,
        /// linkedItems is not null, and it has at least one entry. For example, a LINKED_ITEM
        /// warning with an empty list falls through to the base class's handling. The check order
        /// matters: the null test must come before Count to avoid a NullReferenceException.
        /// </summary>
        protected override bool ReportWarning(SmartWarning smartWarning, Action<AddScannedItemResponse> successCallback, AddScannedItemResponse response)
        {
            if(smartWarning.code == ErrorCode.LINKED_ITEM && response.linkedItems != null && response.linkedItems.Count > 0)
            {
                // Throwing here means the success callback is not invoked from this path. The
                // caller receives the linked items through the exception instead.
                throw new LinkedItemSmartWarning(smartWarning, linkedItemConverter.Convert(response.linkedItems));
            }
            return base.ReportWarning(smartWarning, successCallback, response);
        }
    }
}
