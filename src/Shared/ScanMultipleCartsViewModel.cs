/*
 * Manages the screen that lists the carts attached to the current order, lets the user scan more
 * carts, remove one or all, and move on once a cart exists. updateView rebuilds the cart rows into
 * the shared multipleCartsModelInspector and refreshes button texts on the main thread; it runs on
 * start, after each added cart and after each removal. The inspector is resolved in OnViewCreate,
 * so that must have run before any refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using com.mivalin.devices.api;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.MivaLin.Model;

namespace Shared
{
    public class ScanMultipleCartsViewModel : ScanCartBaseViewModel, IRemoveCart
    {
        /// <summary>
        /// Backs ShowNavigationButtons; updateView writes it directly and relies on
        /// RaiseAllPropertiesChanged to notify.
        /// </summary>
        public bool _showCartsButtons = false;

        public IMultipleCartsModelInspector multipleCartsModelInspector { get; private set; }
        public string RemoveCartText { get; private set; }
        public string RemoveAllCartsText { get; private set; }
        public bool shouldHideRemoveaAllCartsbutton { get; private set; }
        public bool ShowNavigationButtons
        {
            set
            { 
                _showCartsButtons = value;
                RaisePropertyChanged(() => ShowNavigationButtons);
            }
            get { return _showCartsButtons; }
        }

        public override void OnViewCreate()
        {
            base.OnViewCreate();

            multipleCartsModelInspector = SmartResolver.GetInstance<IMultipleCartsModelInspector>();
        }

        public override void OnViewStart()
        {
            base.OnViewStart();
            updateView();
        }

        private void updateView()
        {
            InvokeOnMainThread(() =>
            {
                reloadCarts();

                // True only when the order exists and has a cart; a missing order or cart list
                // yields null, and null > 0 is false.
                _showCartsButtons = GetSmartOrder()?.carts?.Count > 0;
                RemoveCartText = getRemoveCartText();
                RemoveAllCartsText = LanguageUtils.LocalizedString("scan_multiple_view_remove_all_carts");

                RaiseAllPropertiesChanged();
            });
        }

        private void reloadCarts()
        {
            List<MultipleCartsRow> cartsRows = new List<MultipleCartsRow>();
            ICartTypesConfiguration cartTypesConfivuration = SmartResolver.GetInstance<ICartTypesConfiguration>();

            SmartOrder order = GetSmartOrder();
            // With no order the count is 0; an existing order is expected to have a non-null carts
            // list.
            int carAmount = order == null ? 0 : order.carts.Count;

            bool isFullRow;
            // The remove-all button is hidden outside edit mode or when there are no carts.
            shouldHideRemoveaAllCartsbutton = !isEditMode || carAmount <= 0;
            // With carts: one row per cart, all using the icon of the order's cart type, and a
            // full-row layout. Without carts: one row per supported cart type, full-row only when
            // exactly one type is supported.
            if (carAmount > 0) {
                isFullRow = true;

                string cartIconName = "ic_" + cartTypesConfivuration.getScanInstructionResourceCartType(order);
                for(int i=0; i<carAmount; i ++ ) {
                    string cartId = order?.carts[i].id.ToString();
                    cartsRows.Add(new MultipleCartsRow(cartIconName, false, false, true, false, cartId));
                }
            } else {
                List<CartType> cartCIconTypes = cartTypesConfivuration.SupportedCartTypes;

                isFullRow = cartCIconTypes.Count == 1;
                foreach (CartType cartType in cartCIconTypes){
                    string cartIconName =
                        "ic_" + cartTypesConfivuration.getScanInstructionResourceCartType(cartType);
                    cartsRows.Add(new MultipleCartsRow(cartIconName, false, false, false, true, ""));
                }
            }

            multipleCartsModelInspector.IsFullRow = isFullRow;
            multipleCartsModelInspector.Carts = cartsRows;
            // True with any cart, or with none when several types are offered: 0 carts and 3 types
            // gives full-row false, so true; 0 carts and 1 type gives false.
            multipleCartsModelInspector.HasCarts = (carAmount > 0 || !isFullRow);
        }

        public void GoRemoveCart()
        {
            SmartNavigator.Instance.Navigate<RemoveCartViewModel>();
        }

        public void moveForeward()
        {
            // Requires at least one cart; admins and supervisors then continue as operator, others
            // continue with the active order, and no cart or no order shows the no-carts alert.
            if (GetSmartOrder()?.carts?.Count > 0)
            {
                if (GetUserLifecycleManager().IsAdmin() || GetUserLifecycleManager().IsSupervisor())
                {
                    IAdminNavigatior adminNavigator = SmartResolver.GetInstance<IAdminNavigatior>();
                    adminNavigator.NavigateAsOperator();
                }
                else
                {
                    ILocalizationUtil localizationUtil = SmartResolver.GetInstance<ILocalizationUtil>();
                    localizationUtil.NavigateWithActiveOrder();
                }
            }
            else
            {
                ShowNoCartsException();
            }
        }

        public bool GoBack()
        {
            // Blocks going back only when an order exists with zero carts; with no order at all it
            // still completes sign-in and returns true.
            if (GetSmartOrder() != null && GetSmartOrder().carts.Count == 0)
            {
                ShowNoCartsException();
                return false;
            }
            else
            {
                ILocalizationUtil localizationUtil = SmartResolver.GetInstance<ILocalizationUtil>();
                localizationUtil.SignInCompleted();
                return true;
            }
        }

        private void ShowNoCartsException()
        {
            // The alert differs by edit mode; in both cases the scanner resumes when it is
            // dismissed.
            if (isEditMode)
            {
                SmartPopup.Instance.Alert(new OrderWithoutCartEditModeSmartException(), null, () => SmartResolver.GetInstance<IScannerManager>().Resume());
            }
            else
            {
                SmartPopup.Instance.Alert(new OrderWithoutCartSmartException(), null, () => SmartResolver.GetInstance<IScannerManager>().Resume());
            }
        }

        public override List<MenuComponent> getMenuComponents()
        {
            if (isEditMode)
            {
                return editModeComponents;
            }

            if (GetSmartOrder() != null)
            {
                return orderExistsComponents;
            }
            return noOrderComponents;
        }

        protected override void cartAlreadyScanned()
        {
            // A repeated cart scan only does work if the previous operation ran offline: the order
            // is looked up again and the view refreshed.
            if (lastOperationOffline)
            {
                ExecuteOrderlookupActionHandler(() => updateView());
            }
        }

        protected override void executeCartAction(SmartBarcode barcode)
        {
            didScanCart(barcode, ScanCartAction.Add);
        }

        protected override void navigate()
        {
            // After an added cart the screen stays put: instruction text is recomputed, the list
            // rebuilt and scanning resumed.
            scanInstructionText = getScanInstructionText();
            updateView();
            resumeScanner();
        }

        protected override string getScanInstructionText()
        {
            // Edit mode is read from IEditModeModelInspector here, while the menu uses the
            // inherited isEditMode.
            string textKey = SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode ? "scanMultipleCartEditModeTitle" : "scan_multiple_view_code";

            return SmartResolver.GetInstance<ICartTypesConfiguration>().GetScanInstructionText(GetSmartOrder(), textKey);

        }

        private string getRemoveCartText()
        {
            string textKey = "scan_multiple_view_remove_code";

            return SmartResolver.GetInstance<ICartTypesConfiguration>().GetScanInstructionText(GetSmartOrder(), textKey);
        }

        public override string getInstructionDrawableName()
        {
            var cartConfiguration = SmartResolver.GetInstance<ICartTypesConfiguration>();
            // No icon when the order has no carts and several cart types exist; with no order the
            // count is null, the test fails, and the name is built from the cart type between
            // "scan_multiple_view_" and "_icon".
            if (GetSmartOrder()?.carts?.Count == 0 && cartConfiguration.SupportedCartTypes.Count > 1)
            {
                return "";
            }
            var cartName = cartConfiguration.getScanInstructionResourceCartType(GetSmartOrder());
            return "scan_multiple_view_" + cartName + "_icon";
        }

        public void removeCart(long cartId, long orderId, Action completionHandler)
        {
            showRemoveCartPopup(cartId, orderId, completionHandler);
        }

        public void removeAllCarts()
        {
            // The order id is read before the popup, so an order must exist; the scanner resumes
            // right after the popup is shown, without waiting for the answer.
            var orderId = GetSmartOrder().id;
            SmartPopup.Instance.Confirm(new RemoveAllCartsException(), null, confirm => {
                if(confirm) {
                    var actionHandler = SmartResolver.GetInstance<IRemoveCartActionhandler>();
                    actionHandler.Initialize(orderId: orderId, removeAll: true);
                    ExecuteActionHandlerAsync(actionHandler, true, outcome => { updateView(); });
                }
            });
            SmartResolver.GetInstance<IScannerManager>().Resume();
        }

        private void showRemoveCartPopup(long cartId, long orderId, Action completionHandler)
        {
            // The cart id is the popup text; on confirmation the cart is removed and
            // completionHandler runs before the view refresh. The scanner resumes as soon as the
            // popup is answered, either way.
            SmartPopup.Instance.Confirm(new RemoveCartSmartException(), cartId.ToString(), confirm =>
            {
                if (confirm)
                {
                    var actionHandler = SmartResolver.GetInstance<IRemoveCartActionhandler>();

                    actionHandler.Initialize(cartId: cartId, orderId: orderId);
                    ExecuteActionHandlerAsync(actionHandler, true, outcome =>
                    {
                        completionHandler();
                        updateView();
                    });
                }
                SmartResolver.GetInstance<IScannerManager>().Resume();
            });
        }
    }
}
