/*
 * Drives the screen for orders with several carts, validating them one at a time. Each start, and
 * each not-yet-validated outcome, rebuilds one row per cart from the shared validated count. The
 * inspector, the continue label, the instruction and the prices are then updated on the main
 * thread. The VerifyCart command validates the next cart number through the base class.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Commands;
using Shared.MivaLin.Model;


namespace Shared
{
    public class VerifyMultipleCartsViewModel : BaseVerifyCartViewModel
    {

        private string _placeCartInstructionText;
        private string _continueText;

        private double _price;
        protected double _totalGrossPrice;


        public IMultipleCartsModelInspector multipleCartsModelInspector { get; private set; }

        public string PlaceCartInstructionText
        {
            get => _placeCartInstructionText;
            set
            {
                _placeCartInstructionText = value;
                RaisePropertyChanged(() => PlaceCartInstructionText);
            }
        }

        public string ContinueText
        {
            get => _continueText;
            set
            {
                _continueText = value;
                RaisePropertyChanged(() => ContinueText);
            }
        }

        public double Price
        {
            get => Math.Round(_price, 2);
            set
            {
                _price = value;
                RaisePropertyChanged(() => Price);
            }
        }

        public double TotalGrossPrice
        {
            get => Math.Round(_totalGrossPrice, 2);
            set
            {
                _totalGrossPrice = value;
                RaisePropertyChanged(() => TotalGrossPrice);
            }
        }

        public override void OnViewCreate()
        {
            base.OnViewCreate();

            // Resolved after base.OnViewCreate, which supplies orderValidateModelInspector;
            // updateView needs both.
            multipleCartsModelInspector = SmartResolver.GetInstance<IMultipleCartsModelInspector>();
        }
        public override void OnViewStart()
        {
            base.OnViewStart();

            updateView();
        }

        private void updateView()
        {
            List<MultipleCartsRow> cartRows = reloadCarts();

            InvokeOnMainThread(() =>
            {
                multipleCartsModelInspector.IsFullRow = true;
                multipleCartsModelInspector.Carts = cartRows;

                // CartsValidated can reach at most one less than the cart count. With 3 carts, a
                // count of 2 shows "done" and any lower count shows the continue text.
                var allVerified = orderValidateModelInspector.CartsValidated == (multipleCartsModelInspector.Carts.Count - 1);
                ContinueText = LanguageUtils.LocalizedString(allVerified ? "done" : "multipleCartsContinue");
                PlaceCartInstructionText = getPlaceCartInstructionText();
                Price = GetSmartOrder().totalPrice;
                TotalGrossPrice = GetSmartOrder().totalGrossPrice;
            });
        }

        private string getPlaceCartInstructionText()
        {
            var scanInstructionText = "verify_multiple_view_code";
            return SmartResolver.GetInstance<ICartTypesConfiguration>().GetScanInstructionText(GetSmartOrder(), scanInstructionText);
        }

        public string getCartIndexText()
        {
            String[] indexes = { "first", "second", "third", "fourth", "fifth", "sixth" };
            // The six ordinal keys cover CartsValidated values 0 to 5 only.
            return LanguageUtils.LocalizedString(indexes[orderValidateModelInspector.CartsValidated]);
        }

        private List<MultipleCartsRow> reloadCarts()
        {
            var cartsRows = new List<MultipleCartsRow>();
            var cartTypesConfiguration = SmartResolver.GetInstance<ICartTypesConfiguration>();
            var order = GetSmartOrder();
            // Every row shares one icon name, such as "ic_cart" or "ic_basket", taken from the
            // order's first cart or from the configured types.
            string resourceCart = "ic_" + cartTypesConfiguration.getScanInstructionResourceCartType(order);

            for (int i = 0; i < order.carts.Count; i++)
            {
                // Rows before the validated count are marked validated. With CartsValidated 1 and
                // 3 carts, only the first row is.
                bool isValidated = i < orderValidateModelInspector.CartsValidated;
                var row = new MultipleCartsRow(resourceCart, isValidated, isValidated, true, false, "");
                cartsRows.Add(row);
            }

            return cartsRows;
        }

        /// <summary>
        /// A new command is built on every read of this property.
        /// </summary>
        public IMvxCommand VerifyCart => new MvxCommand(verifyCart);

        private void verifyCart()
        {
            HUD.Instance.Show("");
            // Cart numbers are 1-based: with no carts validated yet, cart 1 is sent.
            GoVerifyCart(true, orderValidateModelInspector.CartsValidated + 1);
        }

        public override void orderNotYetValidated(int cartNumber)
        {
            // The handler reported this cart as not yet validated, so the rows and labels are
            // rebuilt from the current count.
            updateView();
        }
    }
}
