/*
 * Converts order counter contracts into OrderCounter objects that carry only the inProcess value.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class OrderCounterConverter
    {
        public List<OrderCounter> Convert(List<OrderCounterContract> orderCounterContracts)
        {
            // A null list gives null, while null entries inside a list are dropped, so the output
            // can be shorter than the input.
            if (orderCounterContracts == null)
                return null;

            List<OrderCounter> orderCounters = new List<OrderCounter>();
            foreach (var orderCounterContract in orderCounterContracts)
            {
                OrderCounter newOrderCounter = Convert(orderCounterContract);
                if (newOrderCounter != null)
                {
                    orderCounters.Add(newOrderCounter);
                }
            }
            return orderCounters;
        }

        public OrderCounter Convert(OrderCounterContract orderCounterContract)
        {
            // A null contract gives null, and the list overload then skips it.
            if (orderCounterContract == null)
                return null;

            return new OrderCounter(orderCounterContract.inProcess);
        }
    }
}
