/*
 * Fetches an order's invoice bytes through a service agent that the subclass chooses, passes them
 * through decryptData, and hands them to the callback given in initialize. Missing or empty data
 * and reported errors set InvoiceNotFound. Network failures set Offline.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public abstract class GetInvoiceActionHandlerBase : ActionHandlerBase, IGetInvoiceActionHandlerBase
	{
		private long orderId;
		private Action<byte[]> successCallback;

		public void initialize(long orderId, Action<byte[]> successCallback)
		{
			this.orderId = orderId;
			this.successCallback = successCallback;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = createServiceAgent();
			serviceAgent.Initialize(orderId, callback);
			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		#region Private methods

		private void callback(byte[] data)
		{
			// When no data arrives, the success callback is never called.
			if (data == null || data.Length == 0)
			{
				outcome = ActionHandlerOutcome.InvoiceNotFound;
				return;
			}

			// The outcome is set before decryptData runs and before the callback is invoked.
			outcome = ActionHandlerOutcome.Success;
			var decryptedData = decryptData(data);

			successCallback?.Invoke(decryptedData);
		}
		#endregion

		#region ActionHandlerBase implementation

		protected override void handleNetworkException(SmartException smartException)
		{
			outcome = ActionHandlerOutcome.Offline;
		}
		protected override void ReportError(SmartException smartException)
		{
			outcome = ActionHandlerOutcome.InvoiceNotFound;
		}

		#endregion

		#region Protected methods
		protected abstract IGetInvoiceServiceAgentBase createServiceAgent();

		protected virtual byte[] decryptData(byte[] encryptedData)
		{
			// By default the bytes pass through unchanged; a subclass can override this to
			// transform them.
			return encryptedData;
		}
        #endregion
}
}
