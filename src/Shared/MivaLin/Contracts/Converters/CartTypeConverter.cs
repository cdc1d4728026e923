/*
 * Maps cart types in both directions between the contract enum and the model enum. The nullable
 * and list overloads unwrap or loop, then delegate to the two switch-based conversions.
 */
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;
using System;
using System.Collections.Generic;
using System.Text;

namespace Shared.MivaLin.Contracts.Converters
{
    public class CartTypeConverter
    {
        /// <summary>
        /// A null list gives null. Otherwise the array keeps the input's length and order, with one
        /// entry per contract.
        /// </summary>
        public CartType[] Convert(List<CartTypeContract> cartTypeContract)
        {
            if(cartTypeContract == null)
            {
                return null;
            }

            CartType[] cartTypes = new CartType[cartTypeContract.Count];

            for (int i = 0; i < cartTypeContract.Count; i ++)
            {
                CartTypeContract contract = cartTypeContract[i]; 
                cartTypes[i] = this.Convert(contract);
            }

            return cartTypes;
        }

        /// <summary>
        /// Null in gives null out; otherwise the non-nullable overload decides the result.
        /// </summary>
        public CartType? Convert(CartTypeContract? cartTypeContract)
        {
            if(!cartTypeContract.HasValue)
            {
                return null;
            }

            return Convert(cartTypeContract.Value);
        }

        public CartTypeContract? Convert(CartType? cartType)
        {
            if (!cartType.HasValue)
            {
                return null;
            }

            return Convert(cartType.Value);
        }

        /// <summary>
        /// Any contract value other than BASKET, including ClientUnknown, becomes Trolley. An
        /// unknown value therefore comes back as TROLLEY after a round trip, not as ClientUnknown.
        /// </summary>
        public CartType Convert(CartTypeContract cartTypeContract)
        {
            switch (cartTypeContract)
            {
                case CartTypeContract.BASKET:
                    return CartType.Basket;
                case CartTypeContract.TROLLEY:
                    return CartType.Trolley;
                default:
                    return CartType.Trolley;
            }
        }

        /// <summary>
        /// Model values other than Basket and Trolley map to ClientUnknown. This is the only branch
        /// that produces it.
        /// </summary>
        public CartTypeContract Convert(CartType cartType)
        {
            switch (cartType)
            {
                case CartType.Basket:
                    return CartTypeContract.BASKET;
                case CartType.Trolley:
                    return CartTypeContract.TROLLEY;
                default:
                    return CartTypeContract.ClientUnknown;
            }
        }
    }
}
