/*
 * Cart-scanning screen whose scans remove carts from the order instead of adding them; after a
 * scan it waits, then returns to the multiple-carts screen.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using com.mivalin.devices.api;

namespace Shared
{
    public class RemoveCartViewModel : ScanCartBaseViewModel
    {
        protected override void executeCartAction(SmartBarcode barcode)
        {
            didScanCart(barcode, ScanCartAction.Remove);
        }

        protected override void navigate()
        {
            // Shows an empty-text HUD, waits 2000 ms, then hides it and navigates back to
            // ScanMultipleCartsViewModel.
            HUD.Instance.Show("");
            Task.Delay(2000)
                .ContinueWith((_) => {
                    HUD.Instance.Hide();
                    GoBack();
                });
        }

        protected override string getScanInstructionText()
        {
            // The instruction text comes from the cart configuration for the current order with
            // this fixed key.
            string textKey = "remove_cart_view_code";
            return SmartResolver.GetInstance<ICartTypesConfiguration>().GetScanInstructionText(GetSmartOrder(), textKey);
        }

        public void GoBack()
        {
            SmartNavigator.Instance.Navigate<ScanMultipleCartsViewModel>();
        }

        public override string getInstructionDrawableName()
        {
            return null;
        }

        public override List<MenuComponent> getMenuComponents()
        {
            // Edit mode takes precedence over an existing order; with neither, the no-order menu
            // is returned.
            if (SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode)
            {
                return editModeComponents;
            }

            if (GetSmartOrder() != null)
            {
                return orderExistsComponents;
            }
            return noOrderComponents;
        }
    }
}
