/*
 * Drives the bag-selection step of an order. init uses the order status and the loaded bag models
 * to decide whether to skip the step, show the bags, fetch bags for the store, or finish at once.
 * Quantity changes go through AddItem and DeleteItem. These run an action handler, or, once an
 * earlier call reported Offline, edit the order locally and then sync it. Each outcome updates the
 * shared lastOperationOffline flag and then calls updateOrder, which re-syncs bags, pushes the
 * order total and refreshes the changed row.
 */
using System;
using System.Linq;
using Shared.MivaLin;
using Shared.MivaLin.Interfaces;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Views
{
    public class BagsManager : BaseViewModel
    {
        /// <summary>
        /// Receives doneButtonPressed and the price text. It is used without a null check, so it
        /// must be set before init or any quantity change.
        /// </summary>
        public IBagsManagerDelegate bagsViewModelDelegate;
        public IBagsViewDelegate bagsViewDelegate;

        /// <summary>
        /// The item most recently added or removed. SyncOrderAfterOfflineDetected applies the
        /// quantity to it, and updateOrder looks up its row.
        /// </summary>
        public ScannedItem currentScannedItemChange;

        public IBagsModelInspector bagsModelInspector { get; set; }
        ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        /// <summary>
        /// Called when the order is Locked, Pending or Paid; this skips the bag step without going
        /// through doneWithBags.
        /// </summary>
        Action setFinishedWithBags;
        Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync;

        public BagsManager(Action setFinishedWithBags, Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> ExecuteActionHandlerAsync)
        {
           this.setFinishedWithBags = setFinishedWithBags;
           this.executeActionHandlerAsync = ExecuteActionHandlerAsync;
           bagsModelInspector = SmartResolver.GetInstance<IBagsModelInspector>();
           bagsModelInspector.Initialize();
        }

        public void init()
        {
            bagsModelInspector.Clear();
            GetBagsModels();
        }

        void GetBagsModels()
        {
            var order = transactionLifecycleManager.GetSmartOrder();
            var status = order.status;

            // The checks run in this order. Locked, Pending or Paid skip the step. Bags that are
            // already loaded are re-synced and shown, and the step finishes at once if this order
            // already recorded a choice. A Validated order with the bags flag fetches bags for its
            // store. Anything else finishes immediately.
            if(status == OrderStatus.Locked || status == OrderStatus.Pending || status == OrderStatus.Paid)
            {
                setFinishedWithBags();
            }
            else if (bagsModelInspector.Bags != null)
            {
                bagsModelInspector.syncOrderWithBags();
                bagsViewDelegate.refreshTable();

                if (DidChooseBags())
                {
                    doneWithBags();
                }
            }            
            else if(SmartResolver.GetInstance<IConfigurationFlag>().HasBags() && status == OrderStatus.Validated)
            {
                var storeId = order.store.id;
                ExecuteGetBagsActionHandler(storeId);
            }
            else
            {
                doneWithBags();
            }
        }

        void ExecuteGetBagsActionHandler(long storeId) {
			var getBagsHandler = SmartResolver.GetInstance<IGetBagsActionHandler>();
            getBagsHandler.Initialize(storeId);
            // Offline sets lastOperationOffline so that later changes take the local path, and
            // Success refreshes the table. Every outcome then reaches GetAllBagsResponse, which
            // finishes the step when no bags are present.
            executeActionHandlerAsync(getBagsHandler, true, outcome => {
                if (outcome == ActionHandlerOutcome.Offline)
                {
                    lastOperationOffline = true;
                }
                else
                {
                    lastOperationOffline = false;
                }
                if(outcome == ActionHandlerOutcome.Success)
                {
                    bagsViewDelegate.refreshTable();
                }
                GetAllBagsResponse();
                
            });
		}

		protected void GetAllBagsResponse()
		{
			lock(this)
			{
				if (hasBagModels())
				{
					bagsModelInspector.syncOrderWithBags();
					bagsViewDelegate?.refreshTable();
				}
                else
                {
                    doneWithBags();
                }
			}
		}
		public bool shouldShowBagsView()
        {
            // The view is shown only while bags exist and no choice has been recorded for the
            // current order.
            if(hasBagModels() && !DidChooseBags())
            {
                return true;
            }
            return false;
        }

        public bool hasBagModels()
        {            
            if (bagsModelInspector.Bags != null && bagsModelInspector.Bags.Count > 0)
            {
                return true;
            }
            return false;
        }

        public bool DidChooseBags()
        {
            // The flag is stored on the transaction lifecycle manager rather than here, so any
            // other code using that manager sees the same value.
            return transactionLifecycleManager.DidChooseBagsInCurrentOrder;
        }

        public void SetDidChooseBags(bool didChooseBags)
        {
            transactionLifecycleManager.DidChooseBagsInCurrentOrder = didChooseBags;
        }

        public void AddItem(ScannedItem scannedItem, int quantity = 1)
        {
            // Records the barcode and item id, then captures the item's net price before the
            // change, which getPriceDifferenceForQuantityChange later compares against.
            transactionLifecycleManager.SetLastScannedBarcode(scannedItem.scannedBarcode);
			transactionLifecycleManager.SetLastScannedItemId(scannedItem.id);
            currentScannedItemChange = scannedItem;
            setLastQuantityPrice(scannedItem);

            // Once a handler has reported Offline, changes skip the server call: the order is
            // edited locally and then synced as a whole.
            if (lastOperationOffline)
            {
                SyncOrderAfterOfflineDetected(quantity);
            }
            else
            {
                var addItemHandler = SmartResolver.GetInstance<IAddKnownItemActionHandler>();
                BarcodeEntryMethod entryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.ORDER);
                addItemHandler.Initialize(transactionLifecycleManager.GetSmartOrder().id, scannedItem, entryMethod, quantity, outcome => addBagCallback(outcome, scannedItem, quantity), scannedItem.id);

                executeActionHandlerAsync(addItemHandler, true, outcome => addBagCallback(outcome, scannedItem, quantity));
            }
        }

        void addBagCallback(ActionHandlerOutcome outcome, ScannedItem scannedItem, int quantity)
        {
            // Offline alerts the user and switches to the local path, and ScanError releases the
            // order. Every outcome then refreshes the price and the row.
            if (outcome == ActionHandlerOutcome.Offline)
            {                
                lastOperationOffline = true;
                SmartPopup.Instance.Alert(new ScanItemsOfflineSmartException());
            }
            else if(outcome == ActionHandlerOutcome.ScanError)
			{
				lastOperationOffline = false;
                executeReleaseOrderActionHandler();
			}
            else
            {
                lastOperationOffline = false;
            }
            updateOrder();            
        }

        public void addQuantityFromSpinner(ScannedItem bag, int quantity){
            // Takes a signed delta from the spinner: 0 does nothing, +3 adds three and -2 deletes
            // two.
            if(quantity == 0){
                return;
            }
            currentScannedItemChange = bag;
            if(quantity > 0){
                AddItem(bag, quantity);
            }else{
                DeleteItem(bag, -quantity);
            }
        }

        public void DeleteItem(ScannedItem scannedItem, int quantity = 1)
        {
            if (scannedItem.quantity == 0)
            {
                return;
            }

			transactionLifecycleManager.SetLastScannedBarcode(scannedItem.scannedBarcode);
			transactionLifecycleManager.SetLastScannedItemId(scannedItem.id);
			currentScannedItemChange = scannedItem;
			setLastQuantityPrice(scannedItem);

			if (lastOperationOffline)
			{
				// The quantity is negated so the offline handler subtracts it; deleting 2 passes
				// -2.
				SyncOrderAfterOfflineDetected(-quantity);
			}
			else
			{

				var deleteHandler = SmartResolver.GetInstance<IDeleteScannedItem>();
				var smartBarcode = new com.mivalin.devices.api.SmartBarcode();
				smartBarcode.Data = scannedItem.item.barcode;
				var entryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.ORDER);
    			var smartBarcodeParameters = new BarcodeParameters(smartBarcode, entryMethod, quantity, scannedItem.id);

                // This handler is given executeActionHandlerAsync as an argument, rather than
                // being passed to it here as the add path does.
                deleteHandler.Initialize(transactionLifecycleManager.GetSmartOrder().id, scannedItem, smartBarcodeParameters, false, true, outcome => {
                    if (outcome == ActionHandlerOutcome.Offline)
                    {
						lastOperationOffline = true;
						SmartPopup.Instance.Alert(new ScanItemsOfflineSmartException());
                    }
                    else
                    {
                        lastOperationOffline = false;
                    }
                    updateOrder();
                }, executeActionHandlerAsync);
			}
        }        

        void SyncOrderAfterOfflineDetected(int quantity)
        {
            // Applies the signed quantity to currentScannedItemChange in the locally held order
            // and removes the item if needed. It then syncs the whole order, and updateOrder runs
            // whatever the sync outcome is.
            var offlineHandler = new OfflineItemHandler();
            offlineHandler.addOrUpdateKnownItemInActiveOrder(currentScannedItemChange, quantity);
            offlineHandler.removeItemFromActiveOrderListIfNeccessary();

            ExecuteOrderSyncActionHandler(offline => updateOrder());
        }

        public void ExecuteOrderSyncActionHandler(Action<bool> callback)
        {
            var order = transactionLifecycleManager.GetSmartOrder();
            var orderSyncActionHandler = SmartResolver.GetInstance<IOrderSyncActionHandler>();
            // orderSyncCallback is handed to the handler and is also called below with the
            // outcome. The caller learns only whether the sync was Offline.
            orderSyncActionHandler.Initialize(order.id, order.items, orderSyncCallback);

            executeActionHandlerAsync(orderSyncActionHandler, true, outcome => {
                orderSyncCallback(outcome);
                callback(outcome == ActionHandlerOutcome.Offline);
            });
        }

		private void orderSyncCallback(ActionHandlerOutcome outcome)
		{
			if (outcome == ActionHandlerOutcome.ScanError)
			{
				executeReleaseOrderActionHandler();
			}
		}

		public void doneWithBags()
        {            
            bagsViewModelDelegate.doneButtonPressed();
        }												

        void updateOrder()
        {
            // Without bag models there are no rows to refresh, so the price and rows are left
            // unchanged.
            if(bagsModelInspector.Bags == null)
            {
                return;
            }

            bagsModelInspector.syncOrderWithBags();
            var price = transactionLifecycleManager.GetSmartOrder().totalPrice;
            // The price text comes from the default ToString of totalPrice, so its format follows
            // the current culture.
            bagsViewModelDelegate.updatePrice(price + "");

            var index = bagsModelInspector.getBagIndex(currentScannedItemChange);
            bagsViewDelegate.refreshRow(index);
        }

        /// <summary>
        /// Net price (price minus the reward reductions) of the last changed item as it was before
        /// the change; set by setLastQuantityPrice.
        /// </summary>
        double lastQuantityPrice = 0.0;
        public void executeReleaseOrderActionHandler()
        {
            var releaseOrderHandler = SmartResolver.GetInstance<IReleaseOrderActionHandler>();
            releaseOrderHandler.Initialize(transactionLifecycleManager.GetSmartOrder().id, false);
            executeActionHandlerAsync(releaseOrderHandler, true, outcome => { });
        }

        /// <summary>
        /// Example: before the change the item cost 2.00 with 0.50 in rewards, so lastQuantityPrice
        /// is 1.50. If the bag at index now costs 3.00 with 0.50 in rewards, the result is 2.50 -
        /// 1.50 = 1.00. Null rewards count as 0.
        /// </summary>
        public double getPriceDifferenceForQuantityChange(int index)
        {
            var bag = bagsModelInspector.Bags[index];
            var rewardSum = 0.0;
            if (bag.rewards != null)
            {
                rewardSum = bag.rewards.Sum(r => r.reductionPrice);
            }

            return  bag.price - rewardSum - lastQuantityPrice;
        }

        public bool shouldAnimateBagsPrice(int index)
        {
            // Any nonzero difference, positive or negative, asks for the animation.
            return getPriceDifferenceForQuantityChange(index).CompareTo(0) != 0;
        }

        void setLastQuantityPrice(ScannedItem scannedItem)
        {
            var rewardSum = 0.0;
            if (scannedItem.rewards != null)
            {
                rewardSum = scannedItem.rewards.Sum(r => r.reductionPrice);
            }
            
            lastQuantityPrice = scannedItem.price - rewardSum;
        }
    }
}
