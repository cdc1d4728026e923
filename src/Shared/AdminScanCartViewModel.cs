/*
 * Handles the admin cart scan screen. A scanned barcode's data is written into the shared
 * order-list state and the view returns to the order list, whose start logic then turns the cart
 * filter on. The instruction text and the icon resource name come from the cart-types
 * configuration with no specific cart type.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;

namespace Shared
{
    public class AdminScanCartViewModel: AdminMenuViewModel
    {
        /// <summary>
        /// First part of the instruction icon's resource name.
        /// </summary>
        private static readonly string resourcePrefix = "scan_cart_view";

        public void DidScanCart(SmartBarcode barcode)
        {
            var orderListModelInspector = SmartResolver.GetInstance<IOrderListModelInspector>();
            // Only the barcode is set. The cart filter flag stays off, so
            // AdminOrderListViewModel.OnViewStart sees a barcode without the flag and turns the
            // filter on.
            orderListModelInspector.cartBarcode = barcode.Data;
            SmartNavigator.Instance.Navigate<AdminOrderListViewModel>();
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return adminComponents;
        }

        public string getScanInstructionText()
        {
            var cartConfiguration = SmartResolver.GetInstance<ICartTypesConfiguration>();
            string defaultResource = "scan_cart_view_code";
            // Asks with a null cart type and passes defaultResource as the resource key to use.
            return cartConfiguration.GetScanInstructionText((MivaLin.Model.CartType?)null, defaultResource);
        }

        public string getInstructionDrawableName()
        {
            var cartConfiguration = SmartResolver.GetInstance<ICartTypesConfiguration>();

            String cartTypeResourceKey = cartConfiguration.getScanInstructionResourceCartType((MivaLin.Model.CartType?)null);

            // For a configuration key k this yields scan_cart_view_k_icon.
            return resourcePrefix + "_" + cartTypeResourceKey + "_icon";
        }
    }
}
