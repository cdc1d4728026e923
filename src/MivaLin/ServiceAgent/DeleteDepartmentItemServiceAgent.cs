/*
 * Removes a department item from an order and reports the order and shopper the service returns.
 * It extends ChangeOrderServiceAgent, which supplies callbackAction and the convertSmartOrder and
 * convertShopper helpers that callback uses.
 */
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Model;
using System;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent
{
	public class DeleteDepartmentItemServiceAgent : ChangeOrderServiceAgent, IDeleteDepartmentItemServiceAgent
	{
		private long orderId;
		private string itemId;
		private double price;
		private string barcode;
		private BarcodeEntryMethod barcodeEntryMethod;
		private string url;

		public void Initialize(long orderId, ScannedItem scannedItem, BarcodeEntryMethod entryMethod, Action<SmartOrder, Shopper> callbackAction)
		{
			// Item id, total sale price and scanned barcode are read out of scannedItem now, so
			// later reassignments on that object do not reach the request.
			this.orderId = orderId;
			itemId = scannedItem.item.id;
			price = scannedItem.salePrice.totalPrice;
			barcode = scannedItem.scannedBarcode;
			barcodeEntryMethod = entryMethod;
			this.callbackAction = callbackAction;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetDeleteDepartmentToOrderFullUrl();
		}

		public async Task Execute()
		{
			// The entry method is converted to its contract form only when Execute runs, not at
			// Initialize.
			BarcodeEntryMethodContract entryMethodContract = new BarcodeEntryMethodConverter().Convert(barcodeEntryMethod);
			DepartmentItemRequest request = new DepartmentItemRequest(
				orderId,
				itemId,
				price,
				entryMethodContract,
				barcode);
			HttpClientParameters parmetters = new HttpClientParameters(url, request);
			await GeneralAsyncLoad<OrderResponse>(parmetters, callback);
		}

		private void callback(OrderResponse response)
		{
			SmartOrder smartOrderResponse = convertSmartOrder(response);
			Shopper shopperResponse = convertShopper(response);
			callbackAction?.Invoke(smartOrderResponse, shopperResponse);
		}
	}
}
