/*
 * Validates an order against a wave barcode and cart number, optionally as a revalidation, and
 * returns the order and shopper. Its timeout comes from app configuration. ReportWarning turns a
 * set of cart and order warnings into OrderSmartWarning exceptions that still carry the converted
 * order and shopper.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
	public class OrderValidateServiceAgent : ChangeOrderServiceAgent, IOrderValidateServiceAgent
	{
		private long orderId;
		private string waveBarcode;
		private int cartNumber;
		private bool reValidate;
		protected string url;

		/// <summary>
		/// Each get reads through getSecondsForTimeout. The empty setter discards assignments, so
		/// the value changes only through configuration.
		/// </summary>
		protected override int SecondsForTimeOut
		{
			get => getSecondsForTimeout();
			set { }
		}

		private int getSecondsForTimeout()
		{
			var seconds = applicationLifecycleManager.GetAppConfiguration().userFlowConfiguration.validationTimeoutSec;

			// A configured value of zero or less falls back to 15. For example, 0 gives 15 and 30
			// gives 30.
			if (seconds > 0)
			{
				return seconds;
			}
			
			return 15; 
		}
		
		public virtual void Initialize(long orderId, string waveBarcode, int cartNumber, bool reValidate, Action<SmartOrder, Shopper> callbackAction)
		{
			this.orderId = orderId;
			this.waveBarcode = waveBarcode;
			this.cartNumber = cartNumber;
			this.reValidate = reValidate;
			this.callbackAction = callbackAction;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderValidateEndpoint();
		}

		public async Task Execute()
		{
			OrderValidateRequest request = new OrderValidateRequest(orderId, waveBarcode, cartNumber, reValidate);
			HttpClientParameters parameters = new HttpClientParameters(url, request);
			await GeneralAsyncLoad<OrderResponse>(parameters, successCallback);
		}

		private void successCallback(OrderResponse response)
		{
			callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
		}

		protected override bool ReportWarning(SmartWarning smartWarning, Action<OrderResponse> successCallback,  OrderResponse response)
		{
			// These eight codes are thrown as OrderSmartWarning with the order and shopper
			// attached, so whoever catches it receives both. Any other code goes to the base
			// handling.
			if (smartWarning.code == ErrorCode.INVALID_CART_EMPTY_NO_MORE_ITEMS || smartWarning.code == ErrorCode.INVALID_CART ||
			    smartWarning.code == ErrorCode.INVALID_CART_KNOWN_EMPTY || smartWarning.code == ErrorCode.INVALID_CART_ASSOCIATED_WITH_ORDER ||
			    smartWarning.code == SmartException.UnapprovedInterventionExcpetionCode || smartWarning.code == SmartException.OrderPushedExcpetionCode || smartWarning.code == SmartException.OrderNotYetValidated || smartWarning.code == SmartException.NumberOfValidationsExceedsExceptionCode)
			{
				throw new OrderSmartWarning(smartWarning, convertSmartOrder(response), convertShopper(response));
			}
			return base.ReportWarning(smartWarning, successCallback, response);
		}
	}
}
