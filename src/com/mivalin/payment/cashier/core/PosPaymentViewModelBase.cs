using System;
using System.Collections.Generic;
using System.Linq;
using Shared;
using Shared.MivaLin.Contracts.Model;

namespace com.mivalin.payment.cashier.core
{
	/// <summary>
	/// Base of the cashier payment screens: loads the order's total, posts the order to the cashier
	/// once bags are done, and tells the view to show the payment barcode.
	/// </summary>
	public abstract class PosPaymentViewModelBase : BaseCheckoutViewModel
	{
		protected const string POST_ORDER_FINISHED_ATTR = "POST_ORDER_FINISHED_ATTR";

		protected ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

		/// <summary>
		/// Set by the view; called once the posted order is back, so the barcode shows the new state.
		/// </summary>
		public Action barcodeCallback;

		private string _price;
		public string Price
		{
			get { return _price; }
			set
			{
				_price = value;
				RaisePropertyChanged(() => Price);
			}
		}

		public bool CanNavigateBack => canGoBack();

		public override List<MenuComponent> getMenuComponents()
		{
			return checkoutComponets;
		}

		public override void OnViewStart()
		{
			base.OnViewStart();
			load();
		}

		public override void OnViewDestroy()
		{
			OnNavigation();
			base.OnViewDestroy();
		}

		protected virtual void load()
		{
			Price = GetSmartOrder()?.totalPrice.ToString() ?? "";
		}

		protected virtual bool showHud()
		{
			return true;
		}

		protected virtual bool canGoBack()
		{
			return true;
		}

		protected virtual void OnNavigation()
		{
		}

		protected abstract void setFinishedWithBags();

		public bool shoudShowRatePopup()
		{
			return GetAppConfiguration()?.userFlowConfiguration?.shouldPresentRatePopup ?? false;
		}

		/// <summary>
		/// Posts the current order with its items to the cashier end point; on success the returned
		/// order replaces the current one and the bags step counts as finished.
		/// </summary>
		protected void postOrder()
		{
			var order = GetSmartOrder();
			var itemDetails = (order.items ?? new List<ScannedItem>())
				.Select(i => new SplitableScannedItemContract(i.scannedBarcode, i.quantity, null)).ToList();
			var handler = SmartResolver.GetInstance<IPostOrderActionHandler>();
			handler.Initialize(order.id, itemDetails);
			ExecuteActionHandlerAsync(handler, showHud(), outcome =>
			{
				if (outcome != ActionHandlerOutcome.Success)
					return;
				Price = GetSmartOrder().totalPrice.ToString();
				setFinishedWithBags();
				barcodeCallback?.Invoke();
			});
		}
	}
}
