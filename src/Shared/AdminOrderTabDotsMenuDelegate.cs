/*
 * Builds the dots menu for the admin order page and decides which entries may run for the loaded
 * order's filter status. Initialize must be called first, because clicks read the order through
 * the transaction lifecycle manager and forward actions to the action delegate.
 */
using System.Collections.Generic;

namespace Shared {
public class AdminOrderTabDotsMenuDelegate : IAdminOrderTabDotsMenuDelegate, IDotsMenuDelegate {
	protected ITransactionLifecycleManager transactionLifecycleManager;
	protected IAdminOrderTabDotsMenuActionDelegate actionDelegate;

	public void Initialize(IAdminOrderTabDotsMenuActionDelegate actionDelegate) {
		this.actionDelegate = actionDelegate;
		transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
	}

	protected virtual List<DotsMenuComponent> AddMenuComponnents(List<DotsMenuComponent> baseMenuComponents) {
		return baseMenuComponents;
	}

	public List<DotsMenuComponent> GetMenuComponents() {
		// Builds a fresh list in fixed order on each call; subclasses extend it through
		// AddMenuComponnents.
		List<DotsMenuComponent> componnents = new List<DotsMenuComponent>() {DotsMenuComponent.Rescan, DotsMenuComponent.Override, DotsMenuComponent.SwapDevice, DotsMenuComponent.EditOrder};
		return AddMenuComponnents(componnents);
	}

	/// <summary>
	/// With no order, nothing is allowed. PendingApproval, FailedValidation, InProgress and
	/// unlisted statuses allow every entry; Paid allows Rescan; Validated allows Override,
	/// SwapDevice and Rescan but not EditOrder; PendingPayment allows Override and Rescan;
	/// Cancelled allows SwapDevice.
	/// </summary>
	public virtual bool ShouldDoAction(DotsMenuComponent component) {
		SmartOrder order= transactionLifecycleManager.GetSmartOrder();
		if (order == null) {
			return false;
		}
		switch (new OrderHeaderType(order).GetFilterStatus()) {
		case OrderFilterStatus.PendingApproval:
		case OrderFilterStatus.FailedValidation:
		case OrderFilterStatus.InProgress:
			return true;
		case OrderFilterStatus.Paid:
			return component == DotsMenuComponent.Rescan;
		case OrderFilterStatus.Validated:
			switch (component) {
			case DotsMenuComponent.Override:
			case DotsMenuComponent.SwapDevice:
				return true;
			default:
				return component == DotsMenuComponent.Rescan;
			}
		case OrderFilterStatus.PendingPayment:
			return component == DotsMenuComponent.Override || component == DotsMenuComponent.Rescan;
		case OrderFilterStatus.Cancelled:
			return component == DotsMenuComponent.SwapDevice;
		default:
			return true;
		}
	}

	/// <summary>
	/// A disallowed entry returns true without acting. False comes back only for Rescan on an order
	/// without items, after the alert, or for an entry this switch does not handle.
	/// </summary>
	public virtual bool MenuComponentClicked(DotsMenuComponent component) {
		if (!ShouldDoAction(component)) {
			return true;
		}

		switch (component) {
		case DotsMenuComponent.Rescan:
			if (transactionLifecycleManager.GetSmartOrder().items.Count == 0) {
				SmartPopup.Instance.Alert(new HijackWithNoItemsSmartException ());
			} else {
				SmartNavigator.Instance.Navigate<AdminOrderRescanViewModel>();
				return true;
			}
			break;
		case DotsMenuComponent.Override:
			actionDelegate.PushOrderToPos();
			return true;
		case DotsMenuComponent.SwapDevice:
			actionDelegate.ShowOrderRecovery();
			return true;
		case DotsMenuComponent.EditOrder:
			actionDelegate.EditOrder();
			return true;
		}
		return false;
	}
}
}
