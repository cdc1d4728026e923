/*
 * Keeps transaction state for two roles, a customer inspector and an operator inspector, and
 * routes most calls to whichever one is active for the current user type. Switching to customer
 * discards the operator's data, while switching to operator keeps the customer's, so an operator
 * can work on a customer's order. The id-based setters update whichever inspector holds a matching
 * order or shopper, regardless of which one is active. Wave barcode calls always go to the
 * customer inspector.
 */
using System.Collections.Generic;
using Android.OS;
using Shared.MivaLin.Model;

namespace Shared
{
	public class TransactionLifecycleManager : ITransactionLifecycleManager, ISavedStateOwner
	{
		private LifecycleUserType userType;

		private ICustomerTransactionModelInspector customerTransactionModelInspector;
		private IOperatorTransactionModelInspector operatorTransactionModelInspector;
		/// <summary>
		/// Always points at one of the two inspectors above. Every forwarding member reads and
		/// writes through it.
		/// </summary>
		private ITransactionModelInspectorBase transactionModelInspector;

		/// <summary>
		/// Starts in customer mode. The factory methods are virtual and run here, before any
		/// subclass constructor body, so an override must not rely on subclass fields.
		/// </summary>
		public TransactionLifecycleManager ()
		{
			customerTransactionModelInspector = createCustomerTransactionModelInspector ();
			operatorTransactionModelInspector = createOperatorTransactionModelInspector ();

			transactionModelInspector = customerTransactionModelInspector;
		}

		protected virtual ICustomerTransactionModelInspector createCustomerTransactionModelInspector ()
		{
			return new CustomerTransactionModelInspector ();
		}

		protected virtual IOperatorTransactionModelInspector createOperatorTransactionModelInspector ()
		{
			return new OperatorTransactionModelInspector ();
		}


		public SmartOrder GetSmartOrder ()
		{
			return transactionModelInspector.GetSmartOrder ();
		}

		/// <summary>
		/// In operator mode, the customer inspector also receives the order when its current order
		/// has the same id, which keeps the customer copy in step. Example: with customer order 42,
		/// a new order 42 updates both inspectors, while a new order 7 updates only the operator
		/// one. A null order skips that step, logs None and sets the active inspector's order to
		/// null.
		/// </summary>
		public void SetSmartOrder (SmartOrder smartOrder)
		{
			if (smartOrder != null) { 
				//only set customerTransactionModelInspector if ids match otherwise it's for an operator created order
				var customerOrderInfo = customerTransactionModelInspector.GetSmartOrder (); 
				if (userType == LifecycleUserType.Operator)
					if (customerOrderInfo != null && customerOrderInfo.id == smartOrder.id) {
						customerTransactionModelInspector.SetSmartOrder (smartOrder);
					}
			}

			var currentId = transactionModelInspector.GetSmartOrder ()?.id.ToString () ?? "None";
			var newId = smartOrder?.id.ToString () ?? "None";
			SmartLogger.log (GetType ().Name, "Setting new order - current order id is " + currentId + ", new order id is " + newId);
			transactionModelInspector.SetSmartOrder (smartOrder);
		}

		/// <summary>
		/// Leaves the active inspector alone and updates each inspector whose current order id
		/// equals orderId, which can be both or neither. The id inside smartOrder is not checked.
		/// </summary>
		public void SetSmartOrderForId (SmartOrder smartOrder, long orderId)
		{
			var customerOrderIdToCompare = customerTransactionModelInspector.GetSmartOrder ()?.id;
			var operatorOrderIdToCompare = operatorTransactionModelInspector.GetSmartOrder ()?.id;

			if (customerOrderIdToCompare != null && customerOrderIdToCompare == orderId) {
				customerTransactionModelInspector.SetSmartOrder (smartOrder);
			}

			if (operatorOrderIdToCompare != null && operatorOrderIdToCompare == orderId) {
				operatorTransactionModelInspector.SetSmartOrder (smartOrder);
			}
		}

		public Shopper GetShopper ()
		{
			return transactionModelInspector.GetShopper ();
		}

		public void SetShopper (Shopper shopper)
		{
			transactionModelInspector.SetShopper (shopper);
		}

		public SmartBUConfiguration GetBUConfiguration ()
		{
			return transactionModelInspector.GetBUConfiguration ();
		}

		/// <summary>
		/// A null shopperId returns at once. Otherwise, an inspector with no shopper has a null id,
		/// which never equals the non-null shopperId, so that inspector is left unchanged.
		/// </summary>
		public void SetShopperForId (Shopper shopper, long? shopperId)
		{
			if (shopperId == null) {
				return;
			}

			var customerShopperIdToCompare = customerTransactionModelInspector.GetShopper ()?.id;
			var operatorShopperIdToCompare = operatorTransactionModelInspector.GetShopper ()?.id;
			if (customerShopperIdToCompare == shopperId) {
				customerTransactionModelInspector.SetShopper (shopper);
			}

			if (operatorShopperIdToCompare == shopperId) {
				operatorTransactionModelInspector.SetShopper (shopper);
			}
		}

		/// <summary>
		/// Acts only on a change. Going to Customer clears the operator inspector before
		/// repointing; going to Operator only repoints. Any other value updates userType but keeps
		/// the current inspector.
		/// </summary>
		public void SetUserType (LifecycleUserType type)
		{
			if (userType != type) {
				switch (type) {
				case LifecycleUserType.Customer:
					operatorTransactionModelInspector.Clear ();
					transactionModelInspector = customerTransactionModelInspector;
					break;
				case LifecycleUserType.Operator:
					transactionModelInspector = operatorTransactionModelInspector;
					break;
				default:
					break;
				}
				userType = type;
			}
		}

		public string GetScannedWaveBarcode ()
		{
			return customerTransactionModelInspector.GetScannedWaveBarcode ();
		}

		public void SetScannedWaveBarcode (string barcode)
		{
			customerTransactionModelInspector.SetScannedWaveBarcode (barcode);
		}

		public void ClearScannedWaveBarcode ()
		{
			customerTransactionModelInspector.ClearScannedWaveBarcode ();
		}

		public string GetLastScannedBarcode ()
		{
			return transactionModelInspector.GetLastScannedBarcode ();
		}

		/// <summary>
		/// Null or empty input clears the barcode instead of storing an empty value.
		/// </summary>
		public void SetLastScannedBarcode (string barcode)
		{
			if (string.IsNullOrEmpty (barcode)) {
				this.ClearLastScannedBarcode ();
			} else {
				transactionModelInspector.SetLastScannedBarcode (barcode);
			}
		}

		public void ClearLastScannedBarcode ()
		{
			transactionModelInspector.ClearLastScannedBarcode ();
		}

		public long? GetLastScannedItemId ()
		{
			return transactionModelInspector.GetLastScannedItemId ();
		}

		public void SetLastScannedItemId (long? scannedItemId)
		{
			transactionModelInspector.SetLastScannedItemId (scannedItemId);
		}

		public void ClearLastScannedItemId ()
		{
			transactionModelInspector.ClearLastScannedItemId ();
		}

		public List<ScannedItem> GetKnownScannedItems ()
		{
			return transactionModelInspector.GetKnownScannedItems ();
		}

		public void SetKnownScannedItems (List<ScannedItem> knownScannedItems)
		{
			transactionModelInspector.SetKnownScannedItems (knownScannedItems);
		}

		public void ClearKnownScannedItems ()
		{
			transactionModelInspector.ClearKnownScannedItems ();
		}

		/// <summary>
		/// This and the following flags read and write the active inspector, so their values differ
		/// between customer and operator mode.
		/// </summary>
		public bool HideScanCartBackButton {
			get {
				return transactionModelInspector.HideScanCartBackButton;
			}
			set {
				transactionModelInspector.HideScanCartBackButton = value;
			}
		}

		public bool DidAnimateSwipeFirstRow {
			get {
				return transactionModelInspector.DidAnimateSwipeFirstRow;	
			}
			set {
				transactionModelInspector.DidAnimateSwipeFirstRow = value;	
			}
		}

		public bool DidShowWifiPopup {
			get {
				return transactionModelInspector.DidShowWifiPopup;
			}
			set {
				transactionModelInspector.DidShowWifiPopup = value;
			}
		}

		public bool SplitBill {
			get {
				return transactionModelInspector.SplitBill;
			}
			set {
				transactionModelInspector.SplitBill = value;
			}
		}

		public bool DidChooseBagsInCurrentOrder {
			get {
				return transactionModelInspector.DidChooseBagsInCurrentOrder;
			}
			set {
				transactionModelInspector.DidChooseBagsInCurrentOrder = value;
			}
		}

		public void ResetOperator ()
		{
			// Clean operator information (keeping customer one)
			operatorTransactionModelInspector.Clear ();
		}

		/// <summary>
		/// SetUserType runs first so the customer inspector becomes active. Both inspectors are
		/// then cleared, which also covers a manager already in customer mode.
		/// </summary>
		public void Reset ()
		{
			SetUserType(LifecycleUserType.Customer);
			customerTransactionModelInspector.Clear ();
			operatorTransactionModelInspector.Clear ();
		}
				
		// Methods to save/restore current state
		public void SaveState (ISerializer serializer, int flags)
		{
			// Stream layout: the user type, an initialized flag, then, if the flag is set, the
			// operator block in operator mode followed by the customer block. RestoreState reads
			// the same sequence.
			serializer.WriteEnum (userType);

			// True when the customer inspector holds state, or in operator mode when the operator
			// one does. When false, nothing more is written.
			var initialized = customerTransactionModelInspector.IsInitialized () ||
			                  (userType == LifecycleUserType.Operator && operatorTransactionModelInspector.IsInitialized ());
			serializer.WriteBoolean (initialized);

			if (initialized) {
				if (userType == LifecycleUserType.Operator) {
					operatorTransactionModelInspector.SaveState (serializer, flags);
					// Saving also repoints the active inspector to the operator one as a side
					// effect.
					transactionModelInspector = operatorTransactionModelInspector;
				} else {
					// In customer mode the operator inspector is cleared while saving, so its data
					// is not kept.
					operatorTransactionModelInspector.Clear ();
				}

				customerTransactionModelInspector.SaveState (serializer, flags);
			}
		}

		public void RestoreState (IDeserializer deserializer)
		{
			userType = deserializer.ReadEnum<LifecycleUserType> ();
			// Picks the active inspector directly, bypassing SetUserType, so nothing is cleared
			// during restore.
			transactionModelInspector = userType == LifecycleUserType.Operator ? (ITransactionModelInspectorBase) operatorTransactionModelInspector : customerTransactionModelInspector;

			var initialized = deserializer.ReadBoolean ();
			if (initialized) {
				// The operator block is read before the customer block to match SaveState.
				if (userType == LifecycleUserType.Operator) {
					operatorTransactionModelInspector.RestoreState (deserializer);
				}

				customerTransactionModelInspector.RestoreState (deserializer);
			}
		}
	}
}
