/*
 * Removes several items from an order in one call. Initialize converts the barcode parameters into
 * RemoveItemRequest entries up front, stores the removeAll flag and callback, and resolves the
 * delete URL. Execute sends them as one RemoveMultipleItemsRequest through GeneralAsyncLoad. A
 * successful response is converted into a SmartOrder and Shopper by the inherited helpers.
 */
using Shared.MivaLin.Contracts.Requests;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace MivaLin.ServiceAgent
{
    public class RemoveMultipleItemsServiceAgent : ChangeOrderServiceAgent, IRemoveMultipleItemsServiceAgent
    {
        private long orderId;

        private List<RemoveItemRequest> itemRequests;

        private bool removeAll;

        private string url;


        public void Initialize(long orderId, List<BarcodeParameters> barcodeParameters, bool removeAll,
                               Action<SmartOrder, Shopper> callbackAction)
        {
            this.orderId = orderId;
            // Converted once in Initialize, so Execute sends the result of this conversion and
            // does not re-read barcodeParameters.
            itemRequests = new RemoveItemRequestConverter().Convert(barcodeParameters);
            this.removeAll = removeAll;
            this.callbackAction = callbackAction;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetDeleteItemsFullUrl();
        }

        public async Task Execute()
        {
            // removeAll is sent alongside the item list. How the two interact is decided by the
            // receiving endpoint.
            var body = new RemoveMultipleItemsRequest(orderId, itemRequests, removeAll);
            var httpParameters = new HttpClientParameters(url, body);
            await GeneralAsyncLoad(httpParameters, callback);
        }

        private void callback(OrderResponse response)
        {
            callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
        }
    }
}
