/*
 * Runs the scanning screen of a shopping order. It mirrors the current order's totals and its item
 * list, reversed, for the view, and turns scans, deletions, department entries and price overrides
 * into action handlers that are resolved through SmartResolver and run by
 * ExecuteActionHandlerAsync. Each outcome passes through changeOrderCallbackBase and updateOrder
 * into orderActionHandlerCallback, which stores the order, refreshes the view and may start a
 * basket calculation. When lastOperationOffline is set, edits are applied locally by
 * OfflineItemHandler and the order is pushed by an order-sync handler, whose item errors and
 * linked items are replayed before checkout. Shared state lives in the transaction lifecycle
 * manager (last barcode, last item id, wave barcode) and in lastBarcode and LastActionWasOffline,
 * which are saved and restored with the view attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivalin.devices.api;
using Shared.MivaLin.Interfaces;
using Shared.MivaLin.Model;

namespace Shared
{
    public class MainViewModel : MenuViewModel
    {
        /// <summary>
        /// Set to true when an offline sync starts and to false when an online add or delete
        /// handler starts; it is also saved and restored with the view model attributes.
        /// </summary>
        public bool LastActionWasOffline;
        /// <summary>
        /// True only when Init was given text that bool.TryParse reads as true and the barcode type
        /// list includes QR.
        /// </summary>
        public bool DelayScanner;

        /// <summary>
        /// Interval, in order items, between weight checks; 0 turns the check off. It is loaded
        /// from userFlowConfiguration in OnViewCreate.
        /// </summary>
        private int numOfScansForWeightRequest;
        /// <summary>
        /// Barcode of the add in progress. The linked-item chooser reuses it as a template; it is
        /// cleared after any other outcome and when the chooser is dismissed.
        /// </summary>
        private SmartBarcode lastBarcode;
        /// <summary>
        /// True after AddItem sees a wave QR code; the next barcode that gets past the coupon check
        /// sets it back to false.
        /// </summary>
        public bool didScanWaveBarcode { get; private set; }

        /// <summary>
        /// Called after deletes, order refreshes and every order callback to restart scanning, so
        /// it has to be assigned before any of those paths run.
        /// </summary>
        public IResumeScanner resumeDelegate;

        /// <summary>
        /// Created in OnViewCreate so the view can add department items and run handlers through
        /// this view model.
        /// </summary>
        public DepartmentItemAction departmentItemActions { get; private set; }

        protected double _price;
        protected double _totalGrossPrice;
        protected double _totalReductionPrice;
        /// <summary>
        /// Newest-first copy of the order's items, each with pos set to its index; updateView
        /// replaces the whole list.
        /// </summary>
        protected List<ScannedItem> _scannedItems = new List<ScannedItem>();
        /// <summary>
        /// Resolved once, when the view model is constructed.
        /// </summary>
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        /// <summary>
        /// Resolved in OnViewCreate and may be null, so every use is null-checked.
        /// </summary>
        private IBasketCalculation basketCalculation { get; set; }

        /// <summary>
        /// Overridden only to raise a change notification for Count whenever it is set.
        /// </summary>
        public override int Count
        {
            get { return base.Count; }
            set
            {
                base.Count = value;
                RaisePropertyChanged(() => Count);
            }
        }

        /// <summary>
        /// Keys that WriteViewModelAttributes writes and ReadViewModelAttributes reads back.
        /// </summary>
        private static readonly string WAS_OFFLINE_ATTR = "wasOffline";
        private static readonly string LAST_BARCODE_DATA_ATTR = "lastBarcodeData";
        private static readonly string LAST_BARCODE_TYPE_ATTR = "lastBarcodeType";

        /// <summary>
        /// Null or unparsable text gives false. For example, "True" with QR in the barcode list
        /// sets DelayScanner to true, while "yes" sets it to false.
        /// </summary>
        public void Init(string shouldDelayScanner = null)
        {
            bool.TryParse(shouldDelayScanner, out var shouldDelayBool);

            var barcodes = SmartResolver.GetInstance<IBarcodeTypes>().getItems();

            DelayScanner = shouldDelayBool && barcodes.Contains(BarcodeType.QR);
        }

        /// <summary>
        /// Runs on each view creation. It resets the wave barcode and last item id, wires
        /// department actions, resets the checkout flag, loads the weight-check interval and
        /// refreshes the view, then shows the wifi popup or, only if that is not shown, the
        /// deep-link popup.
        /// </summary>
        public override void OnViewCreate()
        {
            base.OnViewCreate();

            if (GetUserLifecycleManager().IsAdmin())
            {
                SmartResolver.GetInstance<IDepartmentsModelInspector>().Initialize();
            }

            // Keeps a wave barcode or highlighted item from an earlier visit out of this one.
            transactionLifecycleManager.SetScannedWaveBarcode(null);
            transactionLifecycleManager.ClearLastScannedItemId();

            departmentItemActions = new DepartmentItemAction(
                AddDepartment,
                ExecuteActionHandlerAsync
            );

            basketCalculation = SmartResolver.GetInstance<IBasketCalculation>();
            if (basketCalculation != null)
            {
                basketCalculation.ClickedOnCheckout = false;
            }

            numOfScansForWeightRequest = GetAppConfiguration().userFlowConfiguration.weightWarningItems;
            
            updateView();
            // When the wifi popup is shown, its close callback shows the deep-link popup, so the
            // two are never open at the same time.
            if (!showWifiAvailablePopup())
            {
                showDeepLinkPopupIfNeeded();
            }
        }

        public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.WriteViewModelAttributes(viewModelAttributesMediator);

            // The barcode type is stored as an int, with -1 meaning there was no barcode;
            // ReadViewModelAttributes maps -1 back.
            viewModelAttributesMediator.PutBoolean(WAS_OFFLINE_ATTR, LastActionWasOffline);
            viewModelAttributesMediator.PutString(LAST_BARCODE_DATA_ATTR, this.lastBarcode?.Data);
            viewModelAttributesMediator.PutInt(LAST_BARCODE_TYPE_ATTR, this.lastBarcode != null ? Convert.ToInt32(this.lastBarcode.BarcodeType) : -1);
        }

        public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.ReadViewModelAttributes(viewModelAttributesMediator);

            LastActionWasOffline = viewModelAttributesMediator.GetBoolean(WAS_OFFLINE_ATTR);
            var lastBarcodeData = viewModelAttributesMediator.GetString(LAST_BARCODE_DATA_ATTR);
            var lastBarcodeType = viewModelAttributesMediator.GetInt(LAST_BARCODE_TYPE_ATTR);

            // A null or empty string leaves lastBarcode untouched. A negative saved type falls
            // back to BarcodeType.ALL.
            if (!string.IsNullOrEmpty(lastBarcodeData))
            {
                this.lastBarcode = new SmartBarcode(lastBarcodeData, lastBarcodeType >= 0 ? (BarcodeType)lastBarcodeType : BarcodeType.ALL);
            }
        }
            

        /// <summary>
        /// Does nothing unless the app user is active. It writes the backing fields from the
        /// current order on the main thread and then raises one notification for all properties, so
        /// no per-property notifications fire.
        /// </summary>
        public void updateView()
        {
            if (!this.CheckAppUserIsActive(nameof(MainViewModel))) return;
            
            InvokeOnMainThread(() =>
            {
                var order = GetSmartOrder();
                _price = order.totalPrice;
                _totalGrossPrice = order.totalGrossPrice;
                _totalReductionPrice = order.totalDiscount;
                _orderId = order.id.ToString();
                _count = order.totalItems;
                // HandleNewList compares against the previous ScannedItems, so it has to run
                // before _scannedItems is replaced.
                _scannedItems = HandleNewList();
                RaiseAllPropertiesChanged();
            });
        }

        /// <summary>
        /// Reverses the order's items so the newest comes first, sets each item's pos, and marks at
        /// most one item as last scanned. If the list grew, index 0 is marked. If the count is
        /// unchanged, the first index whose quantity differs is marked. For example, old quantities
        /// [2,1] and new [3,1] mark index 0. A shrunk list marks nothing and keeps the previous id.
        /// </summary>
        private List<ScannedItem> HandleNewList()
        {
            var items = new List<ScannedItem>(GetSmartOrder().items);
            items.Reverse();
            var thereIsNewScannedItem = false;
            for (var i = 0; i < items.Count; i++)
            {
                var curItem = items[i];
                curItem.pos = i;
                if (ScannedItems.Count < items.Count && !thereIsNewScannedItem)
                {
                    transactionLifecycleManager.SetLastScannedItemId(items[i].id);
                    thereIsNewScannedItem = true;
                    
                }

                if (ScannedItems.Count == items.Count && !thereIsNewScannedItem)
                {
                    if (ScannedItems[i].quantity != curItem.quantity)
                    {
                        transactionLifecycleManager.SetLastScannedItemId(curItem.id);
                        thereIsNewScannedItem = true;
                    }
                }
            }

            return items;
        }

        public List<ScannedItem> ScannedItems
        {
            get { return _scannedItems; }
            set
            {
                _scannedItems = value;
                RaisePropertyChanged(() => ScannedItems);
            }
        }

        /// <summary>
        /// Rounded to two decimals and turned into text with the current culture; the setter parses
        /// with the current culture as well.
        /// </summary>
        public string Price
        {
            get { return Math.Round(_price, 2) + ""; }
            set
            {
                _price = double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        public string TotalGrossPrice
        {
            get { return Math.Round(_totalGrossPrice, 2) + ""; }
            set
            {
                _totalGrossPrice = double.Parse(value);
                RaisePropertyChanged(() => TotalGrossPrice);
            }
        }

        public double TotalReductionPrice
        {
            get { return _totalReductionPrice; }
            set
            {
                _totalReductionPrice = value;
                RaisePropertyChanged(() => TotalReductionPrice);
            }
        }

        /// <summary>
        /// Read by showWifiAvailablePopup and set to true once the shopper closes the wifi popup;
        /// the flag lives in the lifecycle manager, not in this view model.
        /// </summary>
        public bool DidShowWifiPopup()
        {
            return transactionLifecycleManager.DidShowWifiPopup;
        }

        public void SetDidShowWifiPopup(bool didShow)
        {
            transactionLifecycleManager.DidShowWifiPopup = didShow;
        }

        /// <summary>
        /// In edit mode it only recalculates and leaves edit mode. Otherwise an order changed
        /// offline is synced first and then checked out through SyncOrderAndCheckout, while an
        /// online order navigates forward directly.
        /// </summary>
        public void GoToCheckout()
        {
            if (SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode)
            {
                recalculateOrderAndExitEditMode();
                return;
            }

            if (lastOperationOffline) // Offline order sync
            {
                SyncOrderAndCheckout();
            }
            else
            {
                navigatoForeward();
            }
        }

        /// <summary>
        /// Returns true when the back press was handled: admins recalculate and leave edit mode
        /// instead of leaving the screen.
        /// </summary>
        public bool handledBackNavigation()
        {
            if (GetUserLifecycleManager().IsAdmin())
            {
                recalculateOrderAndExitEditMode();
                return true;
            }

            return false;
        }

        private void clearDepatments()
        {
            SmartResolver.GetInstance<IDepartmentsModelInspector>()?.Clear();
        }

        /// <summary>
        /// The key is passed to the cart-type configuration, which chooses the text for the current
        /// order.
        /// </summary>
        public string getScanInstructionText()
        {
            String scanInstruction = "scan_items_view_code";
           
            return SmartResolver.GetInstance<ICartTypesConfiguration>().GetScanInstructionText(this.GetSmartOrder(), scanInstruction);
        }

        public ITransactionLifecycleManager GetTransactionLifecycleManager()
        {
            return transactionLifecycleManager;
        }

        #region PopUps
        /// <summary>
        /// Returns true only when the popup is shown, which needs a store wifi name, no current
        /// connection and no earlier showing. The close callback resumes the scanner, records the
        /// showing and then tries the deep-link popup.
        /// </summary>
        private bool showWifiAvailablePopup()
        {
            var store = GetSmartOrder().store;
            if (store == null || string.IsNullOrEmpty(store.wifiName) || SmartResolver.GetInstance<IWifiManager>().isConnected() || DidShowWifiPopup())
            {
                return false;
            }

            var scannerManager = SmartResolver.GetInstance<IScannerManager>();
            SmartResolver.GetInstance<Shared.MivaLin.Popups.IWifiPopupView>().show(store.wifiName,
                () =>
                {
                    scannerManager.Resume();
                    SetDidShowWifiPopup(true);
                    showDeepLinkPopupIfNeeded();
                }
            );

            return true;
        }

        private void showDeepLinkPopupIfNeeded()
        {
            // The popup needs a paid transaction, a registered navigator and the navigator's
            // consent.
            global::Shared.MivaLin.Interfaces.IRetailerDeepLinkNavigator deepLinkNavigator = SmartResolver.GetInstance<global::Shared.MivaLin.Interfaces.IRetailerDeepLinkNavigator>();
            if (ShopperUtils.hasPaidTransaction() && deepLinkNavigator != null && deepLinkNavigator.shouldShowDeepLinkPopup())
            {
                // Show the popup only up to 1 time each month
                var lastPopupMs = SmartResolver.GetInstance<ICacher>().getLong("deepLink_lastShowed");
                var nowDate = DateTime.Now;
                // The cached value is written below as DateTime ticks and read back here as ticks.
                var lastPopupDate = new DateTime(lastPopupMs);
                if ((nowDate - lastPopupDate).TotalDays > 30)
                {
                    // The timestamp is saved before the popup appears, so accepting and declining
                    // both start the next waiting period.
                    SmartResolver.GetInstance<ICacher>().SaveLong("deepLink_lastShowed", nowDate.Ticks);

                    SmartException exception = new SmartException(SmartException.RetailerAppDeepLinkExceptionCode, ExceptionLevel.Approve);
                    SmartPopup.Instance.Confirm(exception, null,
                        confirm =>
                        {
                            if (confirm)
                            {
                                deepLinkNavigator.navigateToCampaign();
                            }
                            else
                            {
                                // Declining resumes scanning; accepting navigates to the campaign
                                // instead.
                                SmartResolver.GetInstance<IScannerManager>().Resume();
                            }
                        }
                    );
                }
            } 
        }
        #endregion

        #region barcode

        /// <summary>
        /// The checks run in this order: a coupon prefix stops the add, a wave QR code goes to
        /// checkout instead of adding, and only after that is the barcode recorded as last scanned
        /// and added, either offline or through the add handler.
        /// </summary>
        public void AddItem(BarcodeEntryParameters parameters, int quantity = 1, long? scannedItemId = null)
        {
            String barcode = parameters.barcode.Data;

            //Prevent from scanning coupons since it can be missleading
            if (barcode.StartsWith("9901"))
            {
                SmartPopup.Instance.Alert(new CouponIsScannedSmartException());
                SmartResolver.GetInstance<IScannerManager>().Resume();
                return;
            }

            // Wave barcode was scanned (QR)
            if (isWaveQR(barcode))
            {
                didScanWaveBarcode = true;

                SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(barcode);

                if (lastOperationOffline) // Offline - execute checkout flow
                {
                    SyncOrderAndCheckout();
                }
                else // Go to checkout
                {
                    navigatoForeward();
                }
                return;
            }
            didScanWaveBarcode = false;

            transactionLifecycleManager.SetLastScannedBarcode(barcode);
            transactionLifecycleManager.SetLastScannedItemId(scannedItemId);

            // Offline Mode
            if (lastOperationOffline)
            {
                HandleItemScannedAfterOfflineDetected(quantity, parameters);
                return;
            }

            // quantity defaults to 1. scannedItemId was just stored as the last item id, and
            // executeAddItemActionHandler passes it on to the handler from there.
            var entryMethod = new BarcodeEntryMethod(parameters.action, BarcodeEntryReason.ORDER);
            executeAddItemActionHandler(parameters.barcode, entryMethod, quantity);
        }

        /// <summary>
        /// Matches exactly 16 characters that start and end with "211". For example, "211" plus ten
        /// characters plus "211" matches, but the same with nine middle characters does not.
        /// </summary>
        protected bool isWaveQR(String barcode)
        {
            return barcode.StartsWith("211") && barcode.EndsWith("211") && barcode.Length == 16;
        }

        /// <summary>
        /// Removes the whole row by wrapping the item's scanned barcode as a selected Code128 entry
        /// and deleting its full quantity.
        /// </summary>
        public void deleteItemRow(ScannedItem scannedItem)
        {
            var param = new BarcodeEntryParameters(new SmartBarcode
            {
                Data = scannedItem.scannedBarcode,
                BarcodeType = BarcodeType.Code128
            }, BarcodeEntryAction.SELECTED);

            DeleteItem(param, scannedItem, scannedItem.quantity);
        }

        public void DeleteItem(BarcodeEntryParameters parameters, ScannedItem scannedItem, int quantity = 1)
        {
            transactionLifecycleManager.SetLastScannedBarcode(parameters.barcode.Data);
            transactionLifecycleManager.SetLastScannedItemId(scannedItem.id);

            // Offline Mode
            if (lastOperationOffline)
            {
                // Offline, a deletion becomes a negative quantity applied to the local item with
                // this id.
                HandleItemScannedAfterOfflineDetected(-quantity, parameters, scannedItem.id);
                return;
            }

            var entryMethod = new BarcodeEntryMethod(parameters.action, BarcodeEntryReason.ORDER);
            executeDeleteItemActionHandler(parameters.barcode, entryMethod, scannedItem, quantity);
        }

        /// <summary>
        /// Before adding, it clears the offline flag, remembers the barcode and cancels any running
        /// basket calculation. addItemCallback is handed to both the handler and
        /// ExecuteActionHandlerAsync. addOfflineLinkedItem lets an offline linked-item sync
        /// continue after each add.
        /// </summary>
        private void executeAddItemActionHandler(SmartBarcode barcode, BarcodeEntryMethod entryMethod, int quantity = 1, bool silent = false, Action<ActionHandlerOutcome> addOfflineLinkedItem = null)
        {
            LastActionWasOffline = false;
            lastBarcode = barcode;
            basketCalculation?.Cancel();

            IAddScannedItemActionHandler handler = SmartResolver.GetInstance<IAddScannedItemActionHandler>();
            handler.Initialize(GetSmartOrder().id, barcode.Data, entryMethod, quantity, outcome =>
            {
                this.addItemCallback(outcome, addOfflineLinkedItem);
            }, transactionLifecycleManager.GetLastScannedItemId());
            ExecuteActionHandlerAsync(handler, !silent, outcome =>
            {
                this.addItemCallback(outcome, addOfflineLinkedItem);
            });
        }

        /// <summary>
        /// Overweight shows the configured limit and then continues down the normal path. A
        /// linked-item warning opens the chooser and returns early, leaving lastBarcode set so the
        /// chosen item can reuse it.
        /// </summary>
        private void addItemCallback(ActionHandlerOutcome outcome, Action<ActionHandlerOutcome> addOfflineLinkedItem = null)
        {
            if (outcome == ActionHandlerOutcome.ItemOverweight)
            {
                var smartException = new SmartException(SmartException.ItemOverweightExceptionCode, ExceptionLevel.Error);

                // The limit is converted from grams to the display unit and then truncated, not
                // rounded, to two decimals; for example, 1.239 becomes 1.23.
                var maxAmount = GetUserLifecycleManager().GetBUConfiguration().advancedConfiguration.itemMaxAllowedWeight;
                maxAmount = Double.Parse(UnitOfMeasureUtils.GetDisplayableWeight(maxAmount, UnitOfMeasure.Gr));
                maxAmount = Math.Truncate(maxAmount * 100) / 100;
                var resourceKey = UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Gr);
                var maxAllowedWeightString = maxAmount + " " + LanguageUtils.LocalizedString(resourceKey);

                SmartPopup.Instance.Alert(smartException, maxAllowedWeightString);
            }

            if (outcome == ActionHandlerOutcome.LinkedItemWarning)
            {
                SmartPopup.Instance.ShowLinkedItemPopup(
                    (index) =>
                    {
                        var linkedItemModel = SmartResolver.GetInstance<ILinkedItemModelInspector>();
                        // Out-of-range indexes are ignored. A chosen item is added as a selected
                        // entry with quantity 1, reusing lastBarcode with the item's barcode, and
                        // addOfflineLinkedItem is passed on so an offline sync chain keeps going.
                        if (index >= 0 && index < linkedItemModel.Items.Count)
                        {
                            var item = linkedItemModel.Items[index];

                            if (lastBarcode == null)
                            {
                                lastBarcode = new SmartBarcode(item.barcode, BarcodeType.Code128);
                            }
                            else
                            {
                                lastBarcode.Data = item.barcode;
                            }

                            var entryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.ORDER);
                            executeAddItemActionHandler(lastBarcode, entryMethod, 1, addOfflineLinkedItem: addOfflineLinkedItem);
                        }
                    },
                    () => { 
                        // Reports Success, so the offline linked-item chain drops its current
                        // entry and moves on.
                        addOfflineLinkedItem?.Invoke(ActionHandlerOutcome.Success);
                    },
                    () =>
                    {
                        lastBarcode = null;
                    }
                );
                // Scanning is resumed right after the chooser opens.
                SmartResolver.GetInstance<IScannerManager>().Resume();
                return;
            }

            // On the normal path a scan error releases the order, offline handling and the view
            // refresh run, the offline chain is advanced, the weight interval is checked and the
            // in-flight barcode is cleared.
            this.changeOrderCallbackBase(outcome);
            this.updateOrder(outcome);
            addOfflineLinkedItem?.Invoke(outcome);
            checkWeightLimitIfNeeded();
            lastBarcode = null;
        }

        private void checkWeightLimitIfNeeded()
        {
            // Zero turns the check off and also prevents a modulo by zero below.
            if (numOfScansForWeightRequest == 0)
            {
                return;
            }
            
            var items = GetSmartOrder().totalItems;
            
            // Fires whenever the item total is a multiple of the interval. With an interval of 5,
            // totals of 5, 10 and 15 trigger it, and so does a total of 0.
            if (items % numOfScansForWeightRequest == 0)
            {
                var handler = SmartResolver.GetInstance<ICalculateWeightActionHandler>();
                handler.Initialize();
                this.ExecuteActionHandlerAsync(handler, false, outcome =>
                {
                    SmartResolver.GetInstance<IScannerManager>().Resume();
                });
            }
        }

        /// <summary>
        /// Returns early only when scannedItem and barcode are both null. The handler receives
        /// ExecuteActionHandlerAsync so it can run itself; its callback resumes scanning and then
        /// follows the same outcome path as adds.
        /// </summary>
        private void executeDeleteItemActionHandler(SmartBarcode barcode, BarcodeEntryMethod entryMethod, ScannedItem scannedItem = null, int quantity = 1, bool deleteAll = false, bool showHud = true)
        {
            if (scannedItem == null && barcode == null)
            {
                return;
            }

            LastActionWasOffline = false;
            basketCalculation?.Cancel();

            IDeleteScannedItem handler = SmartResolver.GetInstance<IDeleteScannedItem>();
            BarcodeParameters parameters = new BarcodeParameters(barcode, entryMethod, quantity, scannedItem.id);
            handler.Initialize(GetSmartOrder().id, scannedItem, parameters, deleteAll, showHud, outcome =>
            {
                resumeDelegate.resumeScanner();
                changeOrderCallbackBase(outcome);
                updateOrder(outcome);
            }, ExecuteActionHandlerAsync);
        }

        /// <summary>
        /// Switches the scanner view between online and offline mode. An Offline outcome also shows
        /// an alert, resumes scanning and sets lastOperationOffline. The view then refreshes from
        /// the stored order.
        /// </summary>
        private void updateOrder(ActionHandlerOutcome outcome)
        {
            var offline = outcome == ActionHandlerOutcome.Offline;
            checkOffline(offline);
            if (offline)
            {
                SmartPopup.Instance.Alert(new ScanItemsOfflineSmartException());
                SmartResolver.GetInstance<IScannerManager>().Resume();
                lastOperationOffline = true;
            }
            orderActionHandlerCallback(outcome == ActionHandlerOutcome.Offline || outcome == ActionHandlerOutcome.Failed);
        }

        /// <summary>
        /// Resumes scanning and drops item errors whose barcode is empty. It then stores the order
        /// back in the lifecycle manager, refreshes the view, ends loading and starts a basket
        /// calculation if one is needed.
        /// </summary>
        private void orderActionHandlerCallback(bool offline)
        {
            var order = GetSmartOrder();
            if (order == null) return;

            resumeDelegate.resumeScanner();

            if (order.itemErrors != null && order.itemErrors.Count > 0)
            {
                // Loops over a copy so entries can be removed from the order's own list during the
                // loop.
                foreach (var error in new List<ItemErrorDto>(order.itemErrors))
                {
                    if (error.barcode == "")
                    {
                        order.itemErrors.Remove(error);
                    }
                }
            }

            transactionLifecycleManager.SetSmartOrder(order);
            updateView();

            IsLoading = false;

            this.executeBasketCalculationActionHandler();
        }
        #endregion

        #region department
        /// <summary>
        /// Department items chosen from the list are recorded as selected entries.
        /// </summary>
        public void AddDepartment(Department department, double price)
        {
            AddDepartment(department, price, new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.ORDER));
        }

        private void AddDepartment(Department department, double price, BarcodeEntryMethod entryMethod, SmartBarcode smartBarcode = null)
        {
            IAddDepartmentItemActionHandler handler = SmartResolver.GetInstance<IAddDepartmentItemActionHandler>();
            // As with item adds, addDepartmentCallback is handed to both the handler and
            // ExecuteActionHandlerAsync.
            handler.Initialize(GetSmartOrder().id, department, price, entryMethod, addDepartmentCallback, smartBarcode);
            ExecuteActionHandlerAsync(handler, true, addDepartmentCallback);
        }

        private void addDepartmentCallback(ActionHandlerOutcome outcome)
        {
            changeOrderCallbackBase(outcome);
            updateOrder(outcome);
        }

        #endregion

        #region actions

        /// <summary>
        /// Only ScanError has an effect here: it releases the order.
        /// </summary>
        private void changeOrderCallbackBase(ActionHandlerOutcome outcome)
        {
            if (outcome == ActionHandlerOutcome.ScanError)
            {
                executeReleaseOrderActionHandler();
            }
        }

        /* Try to retrieve the order from API */
        public void RefreshOrder(Action callback)
        {
            // Order has been distroyed offline, so we should sync with remote in a different way
            if (lastOperationOffline)
            {
                SyncOrderAfterOfflineDetected(callback);
                return;
            }

            // After an online refresh the view updates and callback runs, and a basket calculation
            // follows only if the order is still active. The offline path also runs callback,
            // after its sync.
            var orderRefresh = new OrderRefresh();
            orderRefresh.CheckOrderPushed(ExecuteOrderlookupForOrderRefresh,
                () => /*try to refresh*/
                {
                    resumeDelegate.resumeScanner();
                    updateView();
                    callback?.Invoke();

                    if (GetSmartOrder().status == OrderStatus.Active)
                    {
                        executeBasketCalculationActionHandler();
                    }
                },
                false
            );
        }

        /// <summary>
        ///  Override item price actions 
        /// </summary>
        public bool allowPriceOverride()
        {
            // Requires both an admin user and the business-unit setting; a missing advanced
            // configuration counts as false.
            bool isAdmin = GetUserLifecycleManager().IsAdmin();
            bool allowPriceOverride = GetUserLifecycleManager().GetBUConfiguration().advancedConfiguration?.allowPriceOverride ?? false;

            if (!isAdmin || !allowPriceOverride)
            {
                return false;
            }

            return true;
        }

        public void overridePrice(int position)
        {
            // Positions outside the list are ignored; position indexes the newest-first
            // ScannedItems list.
            if (position < 0 || ScannedItems.Count <= position)
            {
                return;
            }
            var item = ScannedItems[position];
            transactionLifecycleManager.SetLastScannedBarcode(item.scannedBarcode);
            transactionLifecycleManager.SetLastScannedItemId(item.id);
            SmartPopup.Instance.ShowPriceOverridePopup(item, executePriceOverrideActionHandler);
        }

        private void executePriceOverrideActionHandler(ScannedItem item, double newPrice)
        {
            IPriceOverrideActionHandler handler = SmartResolver.GetInstance<IPriceOverrideActionHandler>();
            handler.Initialize(GetSmartOrder().id, item, newPrice);
            // A Failed outcome leaves the view and scanner mode as they were. Any other outcome
            // refreshes the view and sets online or offline mode.
            ExecuteActionHandlerAsync(handler, true, outcome =>
            {
                if (outcome == ActionHandlerOutcome.Failed) return;
                updateView();
                checkOffline(outcome == ActionHandlerOutcome.Offline); // This invokes on the main thread
            });
        }

        /// <summary>
        /// Runs only when a calculator exists and reports that a calculation is needed. Its
        /// handlers run silently, the view refreshes when it completes, and the current offline
        /// state is passed along.
        /// </summary>
        protected override void executeBasketCalculationActionHandler()
        {
            if (!(basketCalculation?.NeedsBasketCalculation() ?? false ))
            {
                return;
            }
            basketCalculation?.Execute(
                (handler, callback) =>
                {
                    this.SilentExecuteActionHandlerAsync(handler, callback);
                },
                () =>
                {
                    this.updateView();
                },
                lastOperationOffline
            );
        }
        #endregion

        #region offline
        /// <summary>
        /// Handles an offline add or delete; a negative quantity means a deletion. It builds a
        /// local item from the last scanned barcode, which AddItem or DeleteItem has just set. It
        /// adds the item to the active order or updates it by itemId, calls
        /// removeItemFromActiveOrderListIfNeccessary, and then tries to sync.
        /// </summary>
        void HandleItemScannedAfterOfflineDetected(int quantity, BarcodeEntryParameters barcodeEntryParameters, long? itemId = null)
        {
            OfflineItemHandler offlineItemHandler = new OfflineItemHandler();
            
            var scannedBarcode = transactionLifecycleManager.GetLastScannedBarcode();
            
            ScannedItem offlineScannedItem = offlineItemHandler.generateOfflineScannedItem(scannedBarcode, quantity, barcodeEntryParameters.action);
            offlineItemHandler.addOrUpdateOfflineItemInActiveOrder(offlineScannedItem, quantity, itemId);
            offlineItemHandler.removeItemFromActiveOrderListIfNeccessary();
            SyncOrderAfterOfflineDetected();
        }
        #endregion
        #region offline order syncronization

        /// <summary>
        /// Marks the action as offline and pushes the order. It updates the scanner mode, then
        /// shows either an already-pushed alert or, when back online, the item error list without
        /// moving to checkout. The order is refreshed through orderActionHandlerCallback before
        /// callback runs.
        /// </summary>
        private void SyncOrderAfterOfflineDetected(Action callback = null)
        {
            LastActionWasOffline = true;
            ExecuteOrderSyncActionHandler((ActionHandlerOutcome outcome, bool offline) =>
            {
                checkOffline(offline); // This invokes on the main thread
                if (outcome == ActionHandlerOutcome.OrderAlreadyPushed)
                {
                    SmartPopup.Instance.Alert(new OrderPushedExcpetion());
                }
                else if (!offline)
                {
                    showErrorListPopupIfNeeded(false);
                }

                orderActionHandlerCallback(true);
                callback?.Invoke();
            });
        }

        /// <summary>
        /// ClickedOnCheckout stays set while the sync runs. An already-pushed or still-offline
        /// result shows an error whose OK resets the flag. Success goes on to the error list and
        /// linked items with moveForward set to true, which ends in checkout. Any other outcome
        /// resets the flag at once.
        /// </summary>
        private void SyncOrderAndCheckout()
        {
            if (basketCalculation != null)
            {
                basketCalculation.ClickedOnCheckout = true;
            }
            ExecuteOrderSyncActionHandler((ActionHandlerOutcome outcome, bool offline) =>
            {
                orderActionHandlerCallback(offline);

                if (outcome == ActionHandlerOutcome.OrderAlreadyPushed)
                {
                    checkOffline(true);
                    showCheckoutOrderSyncErrorPopup(new OrderPushedExcpetion());
                    return;
                }
                else if (offline)
                {
                    checkOffline(true); // also offline
                    showCheckoutOrderSyncErrorPopup(new TimeOutSmartException());
                    return;
                }

                if (outcome == ActionHandlerOutcome.Success)
                {
                    showErrorListPopupIfNeeded(true);
                }
                else
                {
                    checkOffline(offline);
                    if (basketCalculation != null)
                    {
                        basketCalculation.ClickedOnCheckout = false;
                    }
                }
            });
        }

        private void showCheckoutOrderSyncErrorPopup(SmartException smartException)
        {
            SmartPopup.Instance.Alert(smartException,
                okCallback: () => {
                    if (basketCalculation != null)
                    {
                        basketCalculation.ClickedOnCheckout = false;
                    }
                }
            );

            SmartResolver.GetInstance<IScannerManager>()?.Resume();
        }

        /// <summary>
        /// Pushes the current order's id and items. Success starts a basket calculation; any other
        /// outcome sets lastOperationOffline. The callback's offline flag is therefore true for
        /// every non-success outcome, and on success it follows lastOperationOffline as it stands
        /// then.
        /// </summary>
        private void ExecuteOrderSyncActionHandler(Action<ActionHandlerOutcome, bool> callback)
        {
            var order = GetSmartOrder();
            IOrderSyncActionHandler syncActionHandler = SmartResolver.GetInstance<IOrderSyncActionHandler>();
            syncActionHandler.Initialize(order.id, order.items, this.changeOrderCallbackBase);
            ExecuteActionHandlerAsync(syncActionHandler, true, outcome =>
            {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    this.executeBasketCalculationActionHandler();
                }
                else
                {
                    lastOperationOffline = true;
                }
                this.changeOrderCallbackBase(outcome);
                callback.Invoke(outcome, outcome == ActionHandlerOutcome.Offline || lastOperationOffline);
            });
        }

        /// <summary>
        /// Scanner view changes are made on the main thread; a missing scanner manager is skipped.
        /// </summary>
        private void checkOffline(Boolean offline)
        {
            InvokeOnMainThread(() =>
            {
                IScannerManager scannerManager = SmartResolver.GetInstance<IScannerManager>();
                if (offline)
                {
                    scannerManager?.SetOfflineModeToScannerView();
                }
                else
                {
                    scannerManager?.SetOnlineModeToScannerView();
                }
            });
        }

        /// <summary>
        /// Walks the errors backwards so RemoveAt keeps the indexes valid, and moves linked-item
        /// errors into their own list. For example, [A, L1, B] leaves [A, B] to show and collects
        /// [L1]. The remaining errors appear in a popup whose close clears them and continues with
        /// the linked items.
        /// </summary>
        private void showErrorListPopupIfNeeded(bool moveForward)
        {
            var linkedItemErrors = new List<ItemErrorDto>();

            IScannerManager scannerManager = SmartResolver.GetInstance<IScannerManager>();
            var order = GetSmartOrder();
            if (scannerManager != null && order != null)
            {
                var itemErrors = order.itemErrors;
                if (itemErrors != null && itemErrors.Count > 0)
                {
                    for (int i = itemErrors.Count - 1; i >= 0; --i)
                    {
                        ItemErrorDto itemError = itemErrors[i];
                        if (itemError.errorCode == SmartException.LinkedItemExceptionCode) // handled seperately
                        {
                            linkedItemErrors.Add(itemError);
                            itemErrors.RemoveAt(i);
                        }
                    }

                    if (itemErrors.Count > 0)
                    {
                        SmartPopup.Instance.ShowItemErrors(itemErrors, () =>
                        {
                            itemErrors.Clear();
                            syncOfflineLinkedItems(linkedItemErrors, moveForward);
                        });
                    }

                    // Only call scanner resume, if no linked errors, otherwise it will be called after linked syncs
                    // Or if move-forward is false, otherwise it will be called when calling checkout
                    if (!moveForward || linkedItemErrors.Count > 0)
                    {
                        scannerManager?.Resume();
                    }
                    updateView();

                    // As the popup is shownAsynchronously we need to stop execution before the method syncOfflineLinkedItems
                    if (itemErrors.Count > 0)
                    {
                        return;
                    }
                }
            }
            // Also reached when there is no scanner manager, order or error list, so moveForward
            // can still lead to checkout.
            syncOfflineLinkedItems(linkedItemErrors, moveForward);
        }

        /// <summary>
        /// Adds linked items one at a time, each with quantity 1. The callback removes the first
        /// entry and recurses, so the list drains in order. Once it is empty and moveForward is
        /// true, checkout follows.
        /// </summary>
        private void syncOfflineLinkedItems(List<ItemErrorDto> linkedItemErrors, bool moveForward)
        {
            if (linkedItemErrors != null && linkedItemErrors.Count > 0)
            {
                ItemErrorDto itemError = linkedItemErrors.ElementAt(0);
                BarcodeEntryMethod entryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SCANNED, BarcodeEntryReason.ORDER);
                SmartBarcode barcode = new SmartBarcode(itemError.barcode, BarcodeType.Code128);
                executeAddItemActionHandler(barcode, entryMethod, 1, false,
                    outcome => addOfflineLinkedItemCallback(outcome, linkedItemErrors, moveForward)
                );
            } else if (moveForward)
            {
                CheckoutAfterSync();
            }
        }

        private void addOfflineLinkedItemCallback(ActionHandlerOutcome outcome, List<ItemErrorDto> linkedItemErrors, bool moveForward)
        {
            // A LinkedItemWarning leaves the entry at the head of the list; the chooser's choice
            // or dismissal reports back later.
            if (outcome != ActionHandlerOutcome.LinkedItemWarning)
            {
                linkedItemErrors.RemoveAt(0);

                // Once offline, the remaining linked barcodes are added locally with quantity 1
                // each, and the chain stops here without checking out.
                if (outcome == ActionHandlerOutcome.Offline || lastOperationOffline)
                {
                    OfflineItemHandler offlineItemHandler = new OfflineItemHandler();
                    foreach (ItemErrorDto itemError in linkedItemErrors)
                    {
                        ScannedItem offlineScannedItem = offlineItemHandler.generateOfflineScannedItem(itemError.barcode, 1, BarcodeEntryAction.SCANNED);
                        offlineItemHandler.addOrUpdateOfflineItemInActiveOrder(offlineScannedItem, 1, null);
                    }
                    offlineItemHandler.removeItemFromActiveOrderListIfNeccessary();

                    linkedItemErrors.Clear();
                    updateView();
                    return;
                }
                syncOfflineLinkedItems(linkedItemErrors, moveForward);
            }
        }

        /// <summary>
        /// Resets ClickedOnCheckout before leaving the screen.
        /// </summary>
        private void CheckoutAfterSync()
        {
            if (basketCalculation != null)
            {
                basketCalculation.ClickedOnCheckout = false;
            }
            navigatoForeward();
        }

        /// <summary>
        /// Admins stay on the screen and only recalculate and leave edit mode; everyone else has
        /// the department model cleared before navigating forward.
        /// </summary>
        private void navigatoForeward()
        {
            if (GetUserLifecycleManager().IsAdmin())
            {
                recalculateOrderAndExitEditMode();
                return;
            }

            clearDepatments();
            SmartResolver.GetInstance<IMainViewNavigator>().NavigateForward();
        }
        #endregion

        #region basket calculation

        /// <summary>
        /// Ignored when either side is null, so any earlier delegate stays in place.
        /// </summary>
        public void setBasketCalculationDelegate(IBasketCalculationDelegate basketCalculationDelegate)
        {
            if (basketCalculation == null || basketCalculationDelegate == null)
            {
                return;
            }

            basketCalculation.basketCalculationDelegate = basketCalculationDelegate;
        }

        /// <summary>
        /// Disposes the delegate before detaching it.
        /// </summary>
        public void removeBasketCalculationDelegate()
        {
            if (basketCalculation == null || basketCalculation.basketCalculationDelegate == null)
            {
                return;
            }   

            basketCalculation.basketCalculationDelegate.dispose();
            basketCalculation.basketCalculationDelegate = null;
        }

        /// <summary>
        /// False when there is no calculator.
        /// </summary>
        public bool basketCalculationFinished()
        {
            if (basketCalculation == null)
            {
                return false;
            }
            return basketCalculation.finishedSuccessfully;
        }
        #endregion

        /// <summary>
        /// Edit mode gets its own menu; otherwise the existing-order menu is used.
        /// </summary>
        public override List<MenuComponent> getMenuComponents()
        {
            if (!SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode)
            {
                return orderExistsComponents;
            }
            return editModeComponents;
        }
    }
}
