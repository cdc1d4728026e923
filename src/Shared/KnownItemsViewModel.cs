using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Shared;
using System.Timers;
using Shared.MivaLin.Model;

#if __IOS__
using AVFoundation;
using UIKit;
using Foundation;
using CoreGraphics;
#endif

namespace Shared
{
    public class KnownItemsViewModel : MenuViewModel
    {

        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        private static readonly string LAST_QTY_PRICE_ATTR = "lastQuantityPrice";
        private double lastQuantityPrice;
        public ScannedItem currentScannedItemChange;
        private bool isEditOwnedBags;
        public string InstructionText;

        public KnownItemsViewModel() : base()
        {

        }

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            isEditOwnedBags = SmartResolver.GetInstance<IEditModeModelInspector>().isEditOwnedBagsMode;
            InstructionText = LanguageUtils.LocalizedString(isEditOwnedBags ? "ownedBagsInstructionTextAdmin" : "ownedBagsInstructionText");
        }

        public override void OnViewStart()
        {
            base.OnViewStart();

            if (Items == null || Items.Count == 0)
            {
                ExcecuteGetItemsActionHandler();
            }

            updateView();
        }

        public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.WriteViewModelAttributes(viewModelAttributesMediator);
            viewModelAttributesMediator.PutDouble(LAST_QTY_PRICE_ATTR, lastQuantityPrice);
        }

        public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.ReadViewModelAttributes(viewModelAttributesMediator);
            lastQuantityPrice = viewModelAttributesMediator.GetDouble(LAST_QTY_PRICE_ATTR, 0);
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return isEditOwnedBags ? editModeComponents : orderExistsComponents;
        }

        public List<ScannedItem> Items
        {
            get
            {
                return transactionLifecycleManager.GetKnownScannedItems();
            }
        }

        public bool ItemsChanged
        {
            get
            {
                return false;
            }
            set
            {
                RaisePropertyChanged(() => ItemsChanged);
            }
        }

        private int _refreshRow = -1;
        public int RefreshRow
        {
            get
            {
                return _refreshRow;
            }
            set
            {
                _refreshRow = value;
                RaisePropertyChanged(() => RefreshRow);
            }
        }

        private double _price = 0;

        public string Price
        {
            get
            {
                return Math.Round(_price, 2) + "" ?? "";
            }
            set
            {
                _price = Double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        private double _totalGrossPrice = 0;

        public string TotalGrossPrice
        {
            get
            {
                return Math.Round(_totalGrossPrice, 2) + "" ?? "";
            }
            set
            {
                _totalGrossPrice = Double.Parse(value);
                RaisePropertyChanged(() => TotalGrossPrice);
            }
        }

        private double _totalReductionPrice = 0;

        public double TotalReductionPrice
        {
            get
            {
                return _totalReductionPrice;
            }
            set
            {
                _totalReductionPrice = value;
                RaisePropertyChanged(() => TotalReductionPrice);
            }
        }

        public void updateView()
        {
            SyncOrderWithKnownItems();

            InvokeOnMainThread(() =>
            {
                SmartOrder smartOrder = GetSmartOrder();
                _price = smartOrder.totalPrice;
                _totalGrossPrice = smartOrder.totalGrossPrice;
                _totalReductionPrice = smartOrder.totalDiscount;
                _count = smartOrder.totalItems;
                _orderId = smartOrder.id + "";

                if (currentScannedItemChange != null)
                {
                    _refreshRow = Items.IndexOf(currentScannedItemChange);
                }

                this.RaiseAllPropertiesChanged();

            }, true);

        }

        public void GoBack()
        {
            SmartResolver.GetInstance<IAdminNavigatior>().ExitEditOwnBagsMode();
        }

        private void ExcecuteGetItemsActionHandler()
        {
            SmartOrder order = GetSmartOrder();

            IGetOwnedPackagesActionHandler actionHandler = SmartResolver.GetInstance<IGetOwnedPackagesActionHandler>();

            actionHandler.Initialize(order.store.id, (smartException) =>
            {
                SmartPopup.Instance.Alert(smartException, null, () => { GoBack(); }, null);
            });

            ExecuteActionHandlerAsync(actionHandler, true, outcome =>
            {
                SyncOrderWithKnownItems();
                ItemsChanged = !ItemsChanged;
            });
        }

        private void SyncOrderWithKnownItems()
        {
            if (Items == null)
            {
                return;
            }

            var orderItems = GetSmartOrder().items;

            foreach (var bag in Items)
            {
                if (bag.hasPromos && bag.quantity == 0)
                {
                    bag.salePrice.totalPrice = 0;
                    bag.rewards = new List<PriceReductionReward>();
                }

                var item = orderItems
                    .FirstOrDefault(si => si.item.barcode != null ? si.item.barcode.Equals(bag.item.barcode) : false);

                if (item != null)
                {
                    bag.salePrice.totalPrice = item.price;
                    bag.rewards = item.rewards;
                    bag.quantity = item.quantity;
                }
                else
                {
                    bag.salePrice.totalPrice = 0;
                    bag.rewards = new List<PriceReductionReward>();
                    bag.quantity = 0;
                }
            }

        }

        public void DoneButtonClicked()
        {
            if (lastOperationOffline)
            {
                ExecuteOrderSyncActionHandler((outcome, offline) =>
                {
                    if (outcome == ActionHandlerOutcome.Success)
                    {
                        moveForward();
                    }
                });
                return;
            }
            moveForward();
        }

        private void moveForward()
        {

            bool isValidationRequired = isEditOwnedBags && (GetSmartOrder().validation.lastValidation?.validationData.Count > 0);

            if (isValidationRequired)
            {
                ExcecuteOrderValidateActionHandler();
            }
            else
            {
                transactionLifecycleManager.ClearKnownScannedItems();

                bool hasWave = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetScannedWaveBarcode() != null;

                if (hasWave)
                {
                    SmartNavigator.Instance.Navigate<VerifyCartViewModel>();
                }
                else
                {
                    SmartNavigator.Instance.Navigate<GoToCheckoutViewModel>();
                }
            }
        }

        private void ExcecuteOrderValidateActionHandler()
        {
            IOrderValidateActionHandler actionHandler = SmartResolver.GetInstance<IOrderValidateActionHandler>();
            actionHandler.Initialize(GetSmartOrder().id, true, validationCallback, (smartException) =>
            {
                SmartPopup.Instance.Alert(smartException, null);
            });

            ExecuteActionHandlerAsync(actionHandler, true, validationCallback);
        }


        private void validationCallback(ActionHandlerOutcome outcome)
        {
            if (outcome == ActionHandlerOutcome.OrderValidateSuccess || outcome == ActionHandlerOutcome.UnapprovedInterventions || outcome == ActionHandlerOutcome.OrderAlreadyPushed)
            {
                SmartResolver.GetInstance<IAdminNavigatior>().ExitEditOrderMode();
            }
        }

        public void AddItem(ScannedItem scannedItem, int quantity = 1)
        {
            transactionLifecycleManager.SetLastScannedBarcode(scannedItem.item.barcode);
            transactionLifecycleManager.SetLastScannedItemId(scannedItem.id);
            currentScannedItemChange = scannedItem;
            setLastQuantityPrice(scannedItem);

            if (lastOperationOffline)
            {
                SyncOrderAfterOfflineDetected(quantity);
                return;
            }

            IAddKnownItemActionHandler actionHandler = SmartResolver.GetInstance<IAddKnownItemActionHandler>();
            var entryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.ORDER);

            actionHandler.Initialize(
                orderId: GetSmartOrder().id,
                scannedItem: scannedItem,
                entryMethod: entryMethod,
                quantity: quantity,
                warningCallback: addCallback,
                scannedItemId: scannedItem.id);

            ExecuteActionHandlerAsync(actionHandler, true, addCallback);
        }

        private void addCallback(ActionHandlerOutcome outcome)
        {
            if (outcome == ActionHandlerOutcome.Offline)
            {
                SmartPopup.Instance.Alert(new ScanItemsOfflineSmartException());
            }
            else if (outcome == ActionHandlerOutcome.ScanError)
            {
                executeReleaseOrderActionHandler(null, null);
            }

            updateView();
        }

        public void DeleteItem(ScannedItem scannedItem, int quantity = 1)
        {
            if (scannedItem.quantity == 0)
            {
                return;
            }

            transactionLifecycleManager.SetLastScannedBarcode(scannedItem.item.barcode);
            transactionLifecycleManager.SetLastScannedItemId(scannedItem.id);
            currentScannedItemChange = scannedItem;
            setLastQuantityPrice(scannedItem);

            if (lastOperationOffline)
            {
                SyncOrderAfterOfflineDetected(quantity * -1);
                return;
            }

            IDeleteScannedItem actionHandler = SmartResolver.GetInstance<IDeleteScannedItem>();

            var smartBarcode = new com.mivalin.devices.api.SmartBarcode();
            smartBarcode.Data = scannedItem.item.barcode;
            var entryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.ORDER);
            var barcodeParameters = new BarcodeParameters(smartBarcode, entryMethod, quantity, scannedItem.id);

            actionHandler.Initialize(GetSmartOrder().id, scannedItem, barcodeParameters, false, true, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.Offline)
                {
                    SmartPopup.Instance.Alert(new ScanItemsOfflineSmartException());
                }
                updateView();
            }, ExecuteActionHandlerAsync);
        }

        private void SyncOrderAfterOfflineDetected(int quantity)
        {
            OfflineItemHandler offlineItemHandler = new OfflineItemHandler();
            offlineItemHandler.addOrUpdateKnownItemInActiveOrder(currentScannedItemChange, quantity);
            offlineItemHandler.removeItemFromActiveOrderListIfNeccessary();

            ExecuteOrderSyncActionHandler((outcome, offline) =>
            {
                updateView();
            });
            return;
        }

        private void ExecuteOrderSyncActionHandler(Action<ActionHandlerOutcome, bool> callback)
        {
            SmartOrder order = GetSmartOrder();

            IOrderSyncActionHandler handler = SmartResolver.GetInstance<IOrderSyncActionHandler>();
            handler.Initialize(order.id, order.items, (outcome) =>
            {
                orderSyncCallback(outcome);
            });

            ExecuteActionHandlerAsync(handler, true, outcome =>
            {
                orderSyncCallback(outcome);
                callback(outcome, outcome == ActionHandlerOutcome.Offline);
            });
        }

        private void orderSyncCallback(ActionHandlerOutcome outcome)
        {
            if (outcome == ActionHandlerOutcome.ScanError)
            {
                executeReleaseOrderActionHandler(null, null);
            }
        }

        public void addQuantityFromSpinner(ScannedItem scannedItem, int quantity)
        {
            if (quantity == 0)
            {
                return;
            }

            currentScannedItemChange = scannedItem;

            if (quantity > 0)
            {
                AddItem(scannedItem, quantity);
            }
            else
            {
                DeleteItem(scannedItem, Math.Abs(quantity));
            }


        }

        public bool shouldAnimateItemsPrice(int index)
        {
            return !lastOperationOffline && !Items[index].item.isOwn
                ? getPriceDifferenceForQuantityChange(index).CompareTo(0) != 0
                : false;
        }

        private void setLastQuantityPrice(ScannedItem scannedItem)
        {
            double rewardReductionPrice = 0;
            if (scannedItem.rewards != null)
            {
                rewardReductionPrice = scannedItem.rewards.Sum(r => r.reductionPrice);
            }
            lastQuantityPrice = scannedItem.price - rewardReductionPrice;
        }

        public double getPriceDifferenceForQuantityChange(int index)
        {
            ScannedItem scannedItem = Items[index];
            double rewardReductionPrice = 0;
            if (scannedItem.rewards != null)
            {
                rewardReductionPrice = scannedItem.rewards.Sum(r => r.reductionPrice);
            }
            double newPrice = scannedItem.price - rewardReductionPrice;
            return newPrice - lastQuantityPrice;
        }

        public bool enableConfirmation()
        {
            return Items != null && !(isEditOwnedBags && GetSmartOrder().validation.details.Length == 0);
        }
    }
}
