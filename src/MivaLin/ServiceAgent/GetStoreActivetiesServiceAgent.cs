/*
 * Retrieves store activities for a user and returns them as a converted list. The endpoint is
 * chosen once in Initialize from the isV4 flag, and Execute sends the same user-id request to
 * whichever URL was picked.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
	public class GetStoreActivetiesServiceAgent : SmartResponseServiceAgentBase<StoreActivityResponse>, IGetStoreActivetiesServiceAgent
	{
		private long userId;
		private Action<List<StoreActivity>> callbackAction;
		private bool isV4;
		private string url;
		
		public void Initialize(long userId, bool isV4, Action<List<StoreActivity>> callbackAction)
		{
			this.userId = userId;
			this.isV4 = isV4;
			this.callbackAction = callbackAction;
			
			// A true flag selects GetStoresForUserFullURL and a false flag selects
			// GetStoresForUserV2FullURL. The choice is fixed until Initialize is called again.
			if (isV4)
			{
				url = SmartResolver.GetInstance<IServiceUrlProvider>().GetStoresForUserFullURL();
			}
			else
			{
				url = SmartResolver.GetInstance<IServiceUrlProvider>().GetStoresForUserV2FullURL();
			}
		}

		public async Task Execute()
		{
			StoreActivityRequest request = new StoreActivityRequest(userId);
			HttpClientParameters parameters = new HttpClientParameters(url, request);
			await GeneralAsyncLoad<StoreActivityResponse>(parameters, callback);
		}

		private void callback(StoreActivityResponse response)
		{
			var stores = response.storeActivities;

			callbackAction?.Invoke(new StoreActivityConverter().Convert(stores));
		}
	}
}
