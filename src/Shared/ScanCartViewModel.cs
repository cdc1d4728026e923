/*
 * Cart-scanning screen that shows the current order's price and id and swaps the cart when a cart
 * code is scanned. updateView runs on view start, on the main thread. It fills the price, the
 * order id and a multi-cart instruction text, then raises change notifications for all properties.
 * After a successful cart scan, admins and supervisors go to the operator screen; other users
 * continue through the localization utility. The menu depends on edit mode, on whether an order
 * exists and on the order's carts.
 */
using System;
using System.Collections.Generic;
using MivaLin.ServiceAgent;
using com.mivalin.devices.api;

namespace Shared
{
    public class ScanCartViewModel : ScanCartBaseViewModel
    {
        private double _price;
        public string moreThenOneCartText { get; private set; }

        public override void OnViewStart()
        {
            base.OnViewStart();
            updateView();
        }

        public void updateView()
        {
            InvokeOnMainThread(() =>
            {
                var order = GetSmartOrder();
                if (order != null)
                {
                    // With no order the inherited order id keeps its previous value, while the
                    // price is reset to 0.
                    _orderId = order.id.ToString();
                }
                _price = order == null ? 0 : order.totalPrice;
                moreThenOneCartText = getMoreThanOneCartText();
                RaiseAllPropertiesChanged();
            }, true);
        }

        #region Price Properties

        public string Price
        {
            get { return Math.Round(_price,2).ToString(); }
            set
            {
                _price = double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        #endregion

        protected override void executeCartAction(SmartBarcode barcode)
        {
            // Every cart scan on this screen is sent as a Swap action.
            didScanCart(barcode, ScanCartAction.Swap);
        }

        protected override void navigate()
        {
            if (GetUserLifecycleManager().IsAdmin() || GetUserLifecycleManager().IsSupervisor())
            { 
                SmartResolver.GetInstance<IAdminNavigatior>().NavigateAsOperator();
            }
            else
            {
                var handler = SmartResolver.GetInstance<ILocalizationUtil>();
                handler.DidScanCart(ExecuteActionHandlerAsync);
            }
        }

        protected override string getScanInstructionText()
        {
            var singleCartText = "scan_cart_view_code";
            // Both instruction texts are looked up with a null order, so they depend only on the
            // cart-type configuration and the given key.
            return SmartResolver.GetInstance<ICartTypesConfiguration>().GetScanInstructionText((SmartOrder)null, singleCartText);
        }

        public override string getInstructionDrawableName()
        {
            var cartType = SmartResolver.GetInstance<ICartTypesConfiguration>().getScanInstructionResourceCartType((SmartOrder)null);
            // Builds a resource name such as scan_cart_view_X_icon from the configured cart type.
            return "scan_cart_view_"+ cartType + "_icon";
        }

        private string getMoreThanOneCartText()
        {
            var singleCartText = "more_than_one_code";
            return SmartResolver.GetInstance<ICartTypesConfiguration>().GetScanInstructionText((SmartOrder)null, singleCartText);
        }

        public override List<MenuComponent> getMenuComponents()
        {
            var isEditMode = SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode;
            if (isEditMode)
            {
                // Edit mode takes priority over the order state.
                return editModeComponents;
            }
            if (GetSmartOrder() == null)
            {
                return noOrderComponents;
            }
            var components = GetSmartOrder() == null ? noOrderComponents : orderExistsComponents;

            // When the order has no carts, or a null carts list, the Cart entry is removed from
            // the returned list.
            if ((GetSmartOrder().carts?.Count ?? 0) == 0)
            {
                components.Remove(MenuComponent.Cart);
            }
            return components;
        }
    }
}
