/*
 * Drives the screen that shows an order's totals together with the items and categories the last
 * validation thinks may be missing. HandleItem stores the chosen item's barcode and routes it to
 * AddItem or DeleteItem, whose callbacks adjust the local guessed-item quantity and push the row
 * index into ReloadIndex. Setting autoRevalidate to true starts a loop of a two-second delay, a
 * server validation and a full view refresh that repeats until the flag is set false; checkout,
 * retry and back each turn it off before navigating. lastBarcode is saved through the view-model
 * attributes so it survives recreation.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Commands;
using com.mivalin.devices.api;
using System.Threading.Tasks;
using Shared.MivaLin.Model;

namespace Shared
{
    public class EwpsAndGuessViewModel : BaseCheckoutViewModel
    {
        /// <summary>
        /// Delay between the end of one validation and the start of the next in the auto-revalidate
        /// loop.
        /// </summary>
        private int timeBetweenAutoRevalidateInSec = 2;
        private List<GuessedItem> _guessedItems = new List<GuessedItem>();
        private List<GuessedCategory> _guessedCategories = new List<GuessedCategory>();
        /// <summary>
        /// Starts at -1; updateView(int) stores index + 1, so after an action it is 0 when no
        /// guessed row matched, otherwise the row position plus one.
        /// </summary>
        private int _reloadIndex = -1;
        private bool _autoRevalidate;
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Barcode of the guessed item last handled; AddItem sends it to the server and both action
        /// callbacks look the row up by it.
        /// </summary>
        private string lastBarcode;
        private static readonly string LAST_BARCODE_DATA_ATTR = "lastBarcodeData";
        private double _price;
        protected double _totalGrossPrice;
        protected double _totalReductionPrice;

        /// <summary>
        /// True creates a fresh token source and schedules the first delayed validation; false
        /// cancels the current source, which stops the pending delay and so ends the loop.
        /// </summary>
        public bool autoRevalidate
        {
            set
            {
                _autoRevalidate = value;
                if (value) {
                    cancellationTokenSource = new CancellationTokenSource();
                    autoRefresh();
                } else {
                    cancellationTokenSource?.Cancel();
                }
            }
            get { return _autoRevalidate; }
        }

        public override void OnViewStart()
        {
            base.OnViewStart();
            updateView();
        }

        /// <summary>
        /// Saves lastBarcode under a fixed key so ReadViewModelAttributes can restore it when the
        /// view model is rebuilt.
        /// </summary>
        public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator){
            base.WriteViewModelAttributes(viewModelAttributesMediator);
            viewModelAttributesMediator.PutString(LAST_BARCODE_DATA_ATTR, lastBarcode);
        }

        public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator){
            base.ReadViewModelAttributes(viewModelAttributesMediator);
            lastBarcode = viewModelAttributesMediator.GetString(LAST_BARCODE_DATA_ATTR);
        }

        /// <summary>
        /// Refreshes only while the app user is active; values go straight into backing fields and
        /// one RaiseAllPropertiesChanged then updates every binding on the main thread.
        /// </summary>
        private void updateView()
        {
            if(CheckAppUserIsActive("EwpsAndGuessViewModel")) {
                InvokeOnMainThread(() =>
                {
                    SmartOrder order = GetSmartOrder();

                    _price = order.totalPrice;
                    _totalGrossPrice = order.totalGrossPrice;
                    _totalReductionPrice = order.totalDiscount;
                    _orderId = order.id.ToString();
                    _count = order.totalItems;

                    // A null list from the validation keeps the previous guesses instead of
                    // clearing them.
                    if (order.validation.lastValidation.possibleMissingItems != null)
                    {
                        _guessedItems = new List<GuessedItem>(order.validation.lastValidation.possibleMissingItems);
                    }

                    if(order.validation.lastValidation.possibleMissingCategories != null)
                    {
                        _guessedCategories = new List<GuessedCategory>(order.validation.lastValidation.possibleMissingCategories);
                    }

                    // Builds the label directly, e.g. 3 items gives "Items: 3".
                    _totalItems = "Items: "+order.totalItems;
                    RaiseAllPropertiesChanged();
                });
            }
        }

        public List<GuessedItem> GuessedItems
        {
            get { return _guessedItems; }
            set
            { 
                _guessedItems = value;
                RaisePropertyChanged(() => GuessedItems);
            }
        }
        public List<GuessedCategory> GuessedCategories
        {
            get { return _guessedCategories; }
            set { 
                _guessedCategories = value;
                RaisePropertyChanged(() => GuessedCategories);
            }
        }

        public int ReloadIndex
        {
            get { return _reloadIndex; }
            set
            {
                _reloadIndex = value;
                RaisePropertyChanged(() => ReloadIndex);
            }
        }

        /// <summary>
        /// Shown rounded to two decimals in the current culture, e.g. 12.3456 becomes "12.35"; the
        /// setter uses double.Parse and throws on text that is not a number.
        /// </summary>
        public string Price
        {
            get { return Math.Round(_price, 2).ToString() ?? ""; }
            set
            {
                _price = double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        public string TotalGrossPrice
        {
            get { return Math.Round(_totalGrossPrice, 2).ToString() ?? ""; }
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
        /// Each read builds a new command that runs goCheckout.
        /// </summary>
        public IMvxCommand GoCheckout
        {
            get
            {
                return new MvxCommand(() =>
                {
                    goCheckout();
                });
            }
        }

        private void goCheckout()
        {
            // An empty order only raises an alert; otherwise revalidation is stopped before
            // leaving so no delayed validation fires after navigation.
            if (_count == 0)
            {
                SmartPopup.Instance.Alert(new NoItemsInOrderSmartException());
            }
            else
            {
                autoRevalidate = false;
                SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack();
            }
        }

        public void HandleItem(GuessedItem guessedItem)
        {
            // Stored first because AddItem and both callbacks read lastBarcode rather than the
            // argument; the lifecycle manager's last scanned barcode is cleared before acting.
            // Actions other than Add and Remove do nothing.
            lastBarcode = guessedItem.scannedBarcode;
            SmartResolver.GetInstance<ITransactionLifecycleManager>().ClearLastScannedBarcode();
            switch (guessedItem.action)
            {
                case GuessedItemAction.Add:
                    AddItem();
                    break;
                case GuessedItemAction.Remove:
                    DeleteItem(guessedItem);
                    break;
            }
        }

        private void AddItem(){
            var actionHandler = SmartResolver.GetInstance<IAddScannedItemActionHandler>();
            // Marks the add as a selection made from a recommendation, for one unit, using the
            // lifecycle manager's last scanned item id.
            var entryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.RECOMMENDATION);
            var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            var itemId = transactionLifecycleManager.GetLastScannedItemId();


            actionHandler.Initialize(orderId : GetSmartOrder().id,
                                 barcode : lastBarcode,
                          entryMethod : entryMethod,
                                    quantity : 1,
                                   warningCallback : null,
                              scannedItemId : itemId);

            ExecuteActionHandlerAsync(actionHandler, true, outcome =>
                {
                    // A default outcome leaves the list untouched; on success the matching guessed
                    // row gains one unit and its index goes to updateView, e.g. row 2 becomes
                    // ReloadIndex 3.
                    if (outcome != default(ActionHandlerOutcome))
                    {
                        var index = -1;
                        var gi = searchForItemInGuessedItems(lastBarcode);
                        if (gi != null)
                        {
                            gi.existingQuantity++;
                            index = _guessedItems.IndexOf(gi);
                        }
                        updateView(index);
                    }
                });
        }

        private void DeleteItem(GuessedItem guessedItem){
            var actionHandler = SmartResolver.GetInstance<IDeleteScannedItem>();
            var barcode = new SmartBarcode();
            // The delete request rebuilds a Code128 barcode from the item's scanned data; an item
            // id that does not parse as a number leaves itemid at 0.
            barcode.Data = guessedItem.scannedBarcode;
            barcode.BarcodeType = BarcodeType.Code128;

            var entryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.RECOMMENDATION);
            long itemid;
            long.TryParse(guessedItem.itemId, out itemid);
            BarcodeParameters parameters = new BarcodeParameters(barcode, entryMethod, 1, itemid);

            actionHandler.Initialize(orderId: GetSmartOrder().id, 
                               scannedItem: null, 
                            barcodeParameters: parameters, 
                        deleteAll: false, 
                             showHud: true,
                    callback: outcome =>
                    {
                        // On success the row loses one unit; at zero or below it is removed and
                        // the index stays -1, so ReloadIndex becomes 0, otherwise the remaining
                        // row's index is passed on.
                        if (outcome != default(ActionHandlerOutcome))
                        {
                            var gi = searchForItemInGuessedItems(lastBarcode);
                            var index = -1;

                            if (gi != null)
                            {
                                gi.existingQuantity--;
                                if (gi.existingQuantity <= 0)
                            {
                                _guessedItems.Remove(gi);
                            }
                                    else
                                    {
                                        index =_guessedItems.IndexOf(gi);
                                            }
                                }
                            updateView(index);
                        }
                    },
                    executeActionHandlerAction: ExecuteActionHandlerAsync);
        }

        /// <summary>
        /// First guessed item whose scanned barcode equals the given text exactly, or null when
        /// none does.
        /// </summary>
        private GuessedItem searchForItemInGuessedItems(string barcode)
        {
            return _guessedItems.Where(gi => { return gi.scannedBarcode == barcode;}).FirstOrDefault();
        }

        /// <summary>
        /// Refreshes totals through the property setters, so each value is formatted with ToString
        /// and parsed back, then stores the shifted row index.
        /// </summary>
        private void updateView(int index)
        {
            index++;
            SmartOrder order = GetSmartOrder();

            Price = order.totalPrice.ToString();
            TotalGrossPrice = order.totalGrossPrice.ToString();
            Count = order.totalItems;

            ReloadIndex = index;
        }

        public override List<MenuComponent> getMenuComponents(){
            return checkoutFailedComponnets;
        }

        /// <summary>
        /// Asks OrderRefresh whether the order was pushed, with the flag true; on completion the
        /// wave barcode is cleared, revalidation stops and the navigator goes back.
        /// </summary>
        public void Retry()
        {
            OrderRefresh orderHandler = new OrderRefresh();
            orderHandler.CheckOrderPushed((so, onSync, isBarcodeRequired) => ExecuteOrderlookupForOrderRefresh(so, onSync, isBarcodeRequired), () => {
                SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(null);
                autoRevalidate = false;
                SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack();
            }, true);
        }

        /// <summary>
        /// Clears the wave barcode and stops revalidation before opening the main screen.
        /// </summary>
        public void GoBack()
        {
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(null);
            autoRevalidate = false;
            SmartNavigator.Instance.Navigate<MainViewModel>();
        }

        /// <summary>
        /// Waits two seconds against the current token; a cancelled delay ends the loop, otherwise
        /// revalidate runs and schedules the next round itself.
        /// </summary>
        private void autoRefresh()
        {
            Task.Delay(TimeSpan.FromSeconds(timeBetweenAutoRevalidateInSec),cancellationTokenSource.Token)
                .ContinueWith(t => {
                    if (!t.IsCanceled) {
                        revalidate();
                    }
                });
        }

        /// <summary>
        /// Validates the order with this device's id and fixed wave, store and cart codes; whatever
        /// the outcome, the view refreshes and the next delay is scheduled, so only cancellation
        /// stops the loop.
        /// </summary>
        private void revalidate(){
            var sdkOrderValidateActionHandler = SmartResolver.GetInstance<ISdkOrderValidateActionHandler>();
            sdkOrderValidateActionHandler.Initialize(uuid : DeviceUtils.getId().Value.ToString(),
                                          waveBarcode : "2110000420000211",
                                          storeCode : "4",
                                          cartCode : "7430000400001743");

            ExecuteActionHandlerAsync(sdkOrderValidateActionHandler, false, 
                (outcome) => {
                    updateView();
                    autoRefresh();
                });
        }

        /// <summary>
        /// Same order check as Retry but with the flag false; on completion it refreshes the view
        /// and then runs the optional callback.
        /// </summary>
        public void RefreshOrder(Action callback=null)
        {
            OrderRefresh orderHandler = new OrderRefresh();
            orderHandler.CheckOrderPushed((so, onSync, isBarcodeRequired) => ExecuteOrderlookupForOrderRefresh(so, onSync, isBarcodeRequired), () => {
                updateView();
                callback?.Invoke();
            }, false);
        }
    }
}
