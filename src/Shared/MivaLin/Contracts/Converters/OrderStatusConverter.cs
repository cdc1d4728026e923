/*
 * Maps order statuses between the contract enum and the domain enum. Twelve named values match one
 * to one. The two directions differ only in their fallback: unknown contract values become
 * Unknown, while unknown domain values are sent as ClientUnknown.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class OrderStatusConverter
    {
        /// <summary>
        /// Each of the twelve named contract values maps to the domain value of the same name,
        /// ClientUnknown included.
        /// </summary>
        public OrderStatus Convert(OrderStatusContract orderStatusContract)
        {
            switch (orderStatusContract)
            {
                case OrderStatusContract.Active:
                    return OrderStatus.Active;
                case OrderStatusContract.Paid:
                    return OrderStatus.Paid;
                case OrderStatusContract.Cancelled:
                    return OrderStatus.Cancelled;
                case OrderStatusContract.Expired:
                    return OrderStatus.Expired;
                case OrderStatusContract.Purged:
                    return OrderStatus.Purged;
                case OrderStatusContract.Locked:
                    return OrderStatus.Locked;
                case OrderStatusContract.Pending:
                    return OrderStatus.Pending;
                case OrderStatusContract.DevNull:
                    return OrderStatus.DevNull;
                case OrderStatusContract.Validated:
                    return OrderStatus.Validated;
                case OrderStatusContract.Released:
                    return OrderStatus.Released;
                case OrderStatusContract.Unknown:
                    return OrderStatus.Unknown;
                case OrderStatusContract.ClientUnknown:
                    return OrderStatus.ClientUnknown;
                // An unlisted contract value, for example one added on the contract side, is read
                // as Unknown rather than ClientUnknown.
                default:
                    return OrderStatus.Unknown;
            }
        }
        /// <summary>
        /// Domain to contract. The explicit cases mirror the inbound direction name for name.
        /// </summary>
        public OrderStatusContract Convert(OrderStatus orderStatus)
        {
            switch (orderStatus)
            {
                case OrderStatus.Active:
                    return OrderStatusContract.Active;
                case OrderStatus.Paid:
                    return OrderStatusContract.Paid;
                case OrderStatus.Cancelled:
                    return OrderStatusContract.Cancelled;
                case OrderStatus.Expired:
                    return OrderStatusContract.Expired;
                case OrderStatus.Purged:
                    return OrderStatusContract.Purged;
                case OrderStatus.Locked:
                    return OrderStatusContract.Locked;
                case OrderStatus.Pending:
                    return OrderStatusContract.Pending;
                case OrderStatus.DevNull:
                    return OrderStatusContract.DevNull;
                case OrderStatus.Validated:
                    return OrderStatusContract.Validated;
                case OrderStatus.Released:
                    return OrderStatusContract.Released;
                case OrderStatus.Unknown:
                    return OrderStatusContract.Unknown;
                case OrderStatus.ClientUnknown:
                    return OrderStatusContract.ClientUnknown;
                // An unlisted domain value goes out as ClientUnknown, unlike the inbound default
                // of Unknown.
                default:
                    return OrderStatusContract.ClientUnknown;
            }
        }
    }
}
