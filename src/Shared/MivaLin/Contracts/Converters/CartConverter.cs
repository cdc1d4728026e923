/*
 * Turns cart contracts from the service into Cart models, either one at a time or as a list. The
 * constructor creates a StoreConverter and a CartTypeConverter once. The single-cart Convert then
 * uses them for each cart's nested store and cart type.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class CartConverter
    {
        private StoreConverter storeConverter;
        private CartTypeConverter cartTypeConverter;

        public CartConverter()
        {
            this.storeConverter = new StoreConverter();
            this.cartTypeConverter = new CartTypeConverter();
        }

        /// <summary>
        /// A null list gives null rather than an empty list. Null entries are dropped, so the
        /// result can be shorter than the input.
        /// </summary>
        public List<Cart> Convert(List<CartContract> cartContracts)
        {
            if (cartContracts == null)
            {
                return null;
            }

            List<Cart> carts = new List<Cart>();

            foreach (CartContract cartContract in cartContracts)
            {
                Cart cart = Convert(cartContract);
                if (cart != null)
                {
                    carts.Add(cart);
                }
            }

            return carts;
        }

        public Cart Convert(CartContract cartContract)
        {
            if (cartContract == null)
            {
                return null;
            }

            return new Cart(cartContract.id, cartContract.barcode, cartContract.weight,
                this.storeConverter.Convert(cartContract.store), 
                this.cartTypeConverter.Convert(cartContract.type));
        }
    }
}
