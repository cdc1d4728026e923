/*
 * Pushes a list of scanned items to the service to sync an order and returns the updated order and
 * shopper. Initialize copies the items into a private list, and Execute converts that copy to the
 * simple request form. The inherited converters build the callback values.
 */
using Shared;
using Shared.MivaLin.Contracts.Converters;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent
{
	public class OrderSyncServiceAgent : ChangeOrderServiceAgent, IOrderSyncServiceAgent
	{
		private long orderId;
		private List<ScannedItem> scannedItems;
		private string url;

		public void Initialize(long orderId, List<ScannedItem> scannedItems, Action<SmartOrder, Shopper> callbackAction)
		{
			this.orderId = orderId;
			this.scannedItems = new List<ScannedItem>();
			foreach (ScannedItem item in scannedItems)
			{
				// Each item is copied before its type may change. OFFLINE items in the caller's
				// list keep their type, while the copies that are sent carry UNIT.
				ScannedItem cloned = new ScannedItem(item);
				//Note: Assigning offline item as unit item because of server model.
				if (cloned.type == ScannedItemType.OFFLINE)
				{
					cloned.type = ScannedItemType.UNIT;
				}
				this.scannedItems.Add(cloned);
			}
			this.callbackAction = callbackAction;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetSyncOrderFullUrl();
		}

		public async Task Execute()
		{
			OrderSyncRequest request = new OrderSyncRequest(orderId, new SimpleScannedItemsConverter().Convert(scannedItems));
			HttpClientParameters parameters = new HttpClientParameters(url, request);
			await GeneralAsyncLoad<OrderResponse>(parameters, calback);
		}

		private void calback(OrderResponse response)
		{
			callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
		}
	}
}
