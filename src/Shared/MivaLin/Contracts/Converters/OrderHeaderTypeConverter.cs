/*
 * Builds OrderHeaderType objects from header contracts. Status, validation and intervention
 * results go to three sub-converters that the constructor creates once and every call reuses.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class OrderHeaderTypeConverter
    {
        private OrderStatusConverter orderStatusConverter;
        private ValidationConverter validationConverter;
        private InterventionResultConverter interventionResultConverter;

        public OrderHeaderTypeConverter()
        {
            orderStatusConverter = new OrderStatusConverter();
            validationConverter = new ValidationConverter();
            interventionResultConverter = new InterventionResultConverter();
        }

        public List<OrderHeaderType> Convert(List<OrderHeaderTypeContract> headerTypeContracts)
        {
            // A null list gives null; null contracts in it are skipped, so 3 entries with one null
            // give 2 headers.
            if (headerTypeContracts == null)
            {
                return null;
            }

            List<OrderHeaderType> headerTypes = new List<OrderHeaderType>();
            foreach (OrderHeaderTypeContract headerTypeContract in headerTypeContracts)
            {
                OrderHeaderType newHeaderType = Convert(headerTypeContract);
                if (newHeaderType != null)
                {
                    headerTypes.Add(newHeaderType);
                }
            }
            return headerTypes;
        }

        public OrderHeaderType Convert(OrderHeaderTypeContract headerTypeContract)
        {
            if (headerTypeContract == null)
            {
                return null;
            }

            // Id, total price and item count are copied unchanged, while status, validation and
            // intervention results go through their converters, in that argument order.
            return new OrderHeaderType(headerTypeContract.id, orderStatusConverter.Convert(headerTypeContract.status), headerTypeContract.totalPrice,
                headerTypeContract.totalItems, validationConverter.Convert(headerTypeContract.validation),
                interventionResultConverter.Convert(headerTypeContract.interventionResults)) { isActive = headerTypeContract.isActive };
        }
    }
}
