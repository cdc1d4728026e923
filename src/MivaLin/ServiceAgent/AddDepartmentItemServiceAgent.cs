/*
 * Adds a department item to an order. Initialize stores the order, department, price, entry
 * method, optional smart barcode and callback, and resolves the endpoint URL. Execute converts the
 * entry method, builds a DepartmentItemRequest and hands it to the inherited GeneralAsyncLoad. A
 * successful OrderResponse is then turned into a SmartOrder and Shopper for the caller. Initialize
 * must run first, because Execute reads only the fields it sets.
 */
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Converters;
using System;
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Model;

namespace MivaLin.ServiceAgent
{
    public class AddDepartmentItemServiceAgent : ChangeOrderServiceAgent, IAddDepartmentItemServiceAgent
    {
        private long orderId;

        private long departmentId;

        private double price;

        private BarcodeEntryMethod entryMethod;

        /// <summary>
        /// Optional. When it is null, the request gets null barcode data through the
        /// null-conditional access instead of failing.
        /// </summary>
        private SmartBarcode smartBarcode;

        private string url;


        public void Initialize(long orderId,
                               long departmentId,
                               double price,
                               BarcodeEntryMethod entryMethod,
                               Action<SmartOrder, Shopper> callbackAction,
                               SmartBarcode smartBarcode = null)
        {
            this.orderId = orderId;
            this.departmentId = departmentId;
            this.price = price;
            this.entryMethod = entryMethod;
            this.smartBarcode = smartBarcode;
            // callbackAction is declared in the base class, so it is assigned here rather than in
            // a field of this class.
            this.callbackAction = callbackAction;
            // Looked up once per Initialize. IServiceUrlProvider must already be registered, which
            // SetupServiceAgent.Register does.
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetAddDepartmentToOrderFullUrl();
        }

        public async Task Execute()
        {
            var convertedEntryMethod = new BarcodeEntryMethodConverter().Convert(entryMethod);
            var body = new DepartmentItemRequest(orderId, departmentId, price, convertedEntryMethod, smartBarcode?.Data);
            var httpParameters = new HttpClientParameters(url, body);
            await GeneralAsyncLoad(httpParameters, callback);
        }

        private void callback(OrderResponse response)
        {
            // With a null callback the null-conditional invoke skips the call, and its arguments
            // are not evaluated, so no order or shopper conversion takes place.
            callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
        }
    }
}
