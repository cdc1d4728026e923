/*
 * Removes a cart by cart id and order id, taking a completion handler.
 */
using System;
using Shared.MivaLin;

namespace Shared
{
    public interface IRemoveCart
    {
        void removeCart(Int64 cartId, Int64 orderId, Action completionHandler);
    }
}
