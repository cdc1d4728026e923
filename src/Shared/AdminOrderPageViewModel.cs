/*
 * Drives the admin screen for one order. When the view is created, it picks an order-details
 * handler from the business-unit configuration, resolves the shared model inspectors and builds
 * the dots menu. Each view start clears leftover state and asks the order inspector to announce an
 * update. OrderUpdated refreshes the copied item and intervention lists and may start a validation
 * whose completion removes the order's cache entry. The class is also the action delegate for the
 * dots menu, which calls back into PushOrderToPos, ShowOrderRecovery and EditOrder, and it runs
 * action handlers started by the details handler.
 */
using System;
using Xamarin.Android.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Collections.Generic;
using Android.OS;
using MvvmCross.ViewModels;

namespace Shared {
public class AdminOrderPageViewModel : AdminMenuViewModel, IAdminOrderTabDotsMenuActionDelegate, IExecuteActionHandlerDelegate {

	private IAdminOrderDetailsHandler orderDetailsHandler;

	public System.Collections.Generic.List<DotsMenuComponent> menuComponnents;
	public IAdminOrderTabDotsMenuDelegate dotsMenuDelegate;

	public IAdminOrderModelInspector adminOrderModelInspector { get; private set; }
	public IInterventionModelInspector interventionModelInspector { get; private set; }
	public ISelectedOrderHeaderModelInspector selectedOrderHeaderModelInspector { get; private set; }
	public IAdminOrderDetailsTabsModelInspector adminOrderDetailsTabsModelInspector { get; private set; }

	/// <summary>
	/// The value lives in the shared header inspector, not in this view model, so it can only be
	/// used after OnViewCreate has resolved that inspector.
	/// </summary>
	public AdminOrderDetailsIndex currentTab {
		get {
			return selectedOrderHeaderModelInspector.selectedTab;
		}
		set {
			selectedOrderHeaderModelInspector.selectedTab = value;
		}
	}

	private bool _updateMenuList { get; set; }
	/// <summary>
	/// Its value carries no meaning; updateView flips it so that every refresh raises a change
	/// notification that bindings can react to.
	/// </summary>
	public bool UpdateMenuList {
		get {
			return _updateMenuList;
		}
		set {
			_updateMenuList = value;
			RaisePropertyChanged(() => UpdateMenuList);
		}
	}

	/// <summary>
	/// Recalculates only when an order is loaded, its cache entry shows it as not yet recalculated,
	/// and its last validation holds data; a null lastValidation makes the lifted comparison false,
	/// so no recalculation starts.
	/// </summary>
	public void OrderUpdated() {
		updateView();
		SmartOrder order = GetSmartOrder();
		if (order != null && !didOrderPerformRecalculation() && order.validation.lastValidation?.validationData.Count > 0) {
			performRecalculation();
		}
	}

	public override void OnViewCreate() {
		base.OnViewCreate();

		// A missing validation configuration or admin action falls back to EditOrder, which
		// selects the lookup handler.
		Shared.MivaLin.Model.Store.AdminAction adminAction = GetUserLifecycleManager().GetBUConfiguration().validationConfiguration?.adminAction ?? Shared.MivaLin.Model.Store.AdminAction.EditOrder;
		switch (adminAction) {
		case Shared.MivaLin.Model.Store.AdminAction.EnterOrder:
			orderDetailsHandler = new AdminHijackOrderDetailsHandler();
			break;
		case Shared.MivaLin.Model.Store.AdminAction.EditOrder:
			orderDetailsHandler = new AdminLookupOrderDetailsHandler();
			break;
		}
		// The handler runs its action handlers through this view model, passing the hud flag and
		// completion on unchanged to ExecuteActionHandlerAsync.
		orderDetailsHandler.Initialize((IActionHandlerBase actionHandler, bool showHud, Action<ActionHandlerOutcome> completion) => { ExecuteActionHandlerAsync(actionHandler, showHud, completion); });

		adminOrderModelInspector = SmartResolver.GetInstance<IAdminOrderModelInspector>();
		interventionModelInspector = SmartResolver.GetInstance<IInterventionModelInspector>();
		selectedOrderHeaderModelInspector = SmartResolver.GetInstance<ISelectedOrderHeaderModelInspector>();
		adminOrderDetailsTabsModelInspector = SmartResolver.GetInstance<IAdminOrderDetailsTabsModelInspector>();

		dotsMenuDelegate = SmartResolver.GetInstance<IAdminOrderTabDotsMenuDelegate>();
		// Registers this view model as the target of menu actions; the list of menu entries itself
		// does not depend on it.
		dotsMenuDelegate.Initialize(this);
		menuComponnents = dotsMenuDelegate.GetMenuComponents();
	}

	public override void OnViewStart() {
		base.OnViewStart();

		// interrupt any recalculation that maybe pending
		SmartResolver.GetInstance<IBasketCalculation>()?.Cancel();
		
		// Always reset the validation overrides reasons list
		SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>().Clear();

		//reset views of toggle button view
		interventionModelInspector.Clear();
		adminOrderDetailsTabsModelInspector.Clear();
		adminOrderModelInspector.NotifyOrderUpdated();
	}

	public void lookupOrderIfNeeded() {
		// Looks up the order when none is loaded or the header asked for a lookup; the flag is
		// cleared either way, so one request triggers at most one lookup.
		if ((GetSmartOrder() == null) || (selectedOrderHeaderModelInspector.shouldDoOrderLookup)) {
			orderDetailsHandler.GetOrderDetails(selectedOrderHeaderModelInspector.OrderId, getOrderCallback);
		}
		selectedOrderHeaderModelInspector.shouldDoOrderLookup = false;
	}

	public void EditOrder() {
		orderDetailsHandler.EnterEditMode();
	}

	public void showOrderRecovery() {
		SmartOrder order= SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
		// Builds the recovery barcode from the current order's id, which is read directly, so an
		// order must be loaded.
		SmartPopup.Instance.ShowBarcodeForOrderRecovery(generateOrderRecoveryPattern(order.id), new OrderRecoverySmartException());
	}

	/// <summary>
	/// Left-pads the id with zeros to at least ten digits and wraps it in the literal 707 on both
	/// sides, e.g. 12345 becomes 0000012345 and then 7070000012345707; ids longer than ten digits
	/// are kept whole.
	/// </summary>
	private String generateOrderRecoveryPattern(long orderId) {
		String result = "" + orderId;
		// append leading zeros
		while (result.Length < 10) {
			result = "0" + result;
		}
		result = "707" + result + "707";
		return result;
	}

	/* This viewmodel's menu should not be visible if accessed when transaction type is IN_PROGRESS */

	public override List<MenuComponent> getMenuComponents() {
		return null;
	}

	protected override void validationOverrideCallback(ActionHandlerOutcome outcome) {
		base.validationOverrideCallback(outcome);
		// Only a successful push reloads the order, and the reload result goes through
		// getOrderCallback, which notifies listeners only on OrderLookupComplete.
		if (outcome != ActionHandlerOutcome.OrderPushedSuccesfully) {
			return;
		}
		ExecuteOrderlookupActionHandler(GetSmartOrder().id, null, true, getOrderCallback, true);
	}

	public void GoBack() {
		// Runs before any of the state below is cleared or reset.
		SyncOrderHeadersWithOrder();
		interventionModelInspector.Clear();
		adminOrderDetailsTabsModelInspector.Clear(); //clearing scannedItems and interventionQuestions lists
		SmartResolver.GetInstance<ITransactionLifecycleManager>().ResetOperator();
		SmartNavigator.Instance.Navigate<AdminOrderListViewModel>();
	}

	/// <summary>
	/// Maps an action outcome to success: only OrderLookupComplete counts, and any other outcome is
	/// ignored.
	/// </summary>
	private void getOrderCallback(ActionHandlerOutcome outcome) {
		getOrderCallback(outcome == ActionHandlerOutcome.OrderLookupComplete);
	}

	private void getOrderCallback(bool success) {
		if (!success) {
			return;
		}
		adminOrderModelInspector.NotifyOrderUpdated();
	}

	private void updateView() {
		menuComponnents = dotsMenuDelegate.GetMenuComponents();

		SmartOrder smartOrder = GetSmartOrder();
		//reset values
		adminOrderDetailsTabsModelInspector.ScannedItems = new List<ScannedItem>(smartOrder.items);
		adminOrderDetailsTabsModelInspector.InterventionResults = new List<AbstractInterventionResult>(smartOrder.interventionResults);
		interventionModelInspector.CalculateUnapprovedInterventionCount(smartOrder);
		
		UpdateMenuList = !UpdateMenuList;
	}

	/// <summary>
	/// Reads a long cached under the order id as text, e.g. key "42" for order 42; a stored 0
	/// counts as already recalculated, and any other value means a recalculation is still due.
	/// </summary>
	private bool didOrderPerformRecalculation() {
		return SmartResolver.GetInstance<ICacher>().getLong("" + GetSmartOrder().id) == 0;
	}

	private void performRecalculation() {

		IOrderValidateActionHandler orderValidateActionHandler = SmartResolver.GetInstance<IOrderValidateActionHandler>();
		long orderId = GetSmartOrder().id;
		// The validate handler gets an empty outcome callback; the cleanup happens in the
		// completion passed to ExecuteActionHandlerAsync below.
		orderValidateActionHandler.Initialize(orderId, true, (ActionHandlerOutcome outcome) => {
			//do nothing on outcome
		}, null);
		// Whatever the outcome, the completion removes the order's cache key, the same text key
		// that didOrderPerformRecalculation reads.
		ExecuteActionHandlerAsync(orderValidateActionHandler, true, (ActionHandlerOutcome outcome) => {
			//clear order object in cache		
			removeOrderFromCache(orderId);

		});
	}

	private void removeOrderFromCache(long orderId) {
		SmartResolver.GetInstance<ICacher>().removeObjectForKey("" + orderId);
	}

	/// <summary>
	/// Handles the menu's Override entry by running the Execute of the PushOrderToPos member.
	/// </summary>
	void IAdminOrderTabDotsMenuActionDelegate.PushOrderToPos() {
		PushOrderToPos.Execute();
	}

	public void ShowOrderRecovery() {
		// show barcode
		showOrderRecovery();
	}

	/// <summary>
	/// A refresh driven by a handler goes through the order inspector rather than calling the
	/// private updateView directly.
	/// </summary>
	void IExecuteActionHandlerDelegate.updateView() {
		adminOrderModelInspector.NotifyOrderUpdated();
	}

	void IExecuteActionHandlerDelegate.ExecuteActionHandlerAsync(IActionHandlerBase actionHandler, bool showHud, System.Action<ActionHandlerOutcome> completion) {
		ExecuteActionHandlerAsync(actionHandler, showHud, completion);
	}
}
}
