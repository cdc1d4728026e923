/*
 * Converts payment options between contract and model form, in both directions, one at a time or
 * from any ICollection into a List. Each option holds its type, which a shared
 * PaymentOptionsTypeConverter maps by name, with ClientUnknown as the fallback.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class PaymentOptionsConverter
    {
        /// <summary>
        /// Created once in the constructor and used by both single-item overloads.
        /// </summary>
        PaymentOptionsTypeConverter paymentOptionsTypeConverter;

        public PaymentOptionsConverter()
        {
            paymentOptionsTypeConverter = new PaymentOptionsTypeConverter();
        }

        public List<PaymentOption> Convert(ICollection<PaymentOptionContract> paymentOptionContracts)
        {
            // A null collection gives null; null options are left out, so the returned list can be
            // shorter than the input.
            if (paymentOptionContracts == null)
            {
                return null;
            }

            var paymentOptions = new List<PaymentOption>();
            foreach (PaymentOptionContract paymentOptionContract in paymentOptionContracts)
            {
                PaymentOption newPaymentOption = Convert(paymentOptionContract);
                if (newPaymentOption != null)
                {
                    paymentOptions.Add(newPaymentOption);
                }
            }
            return paymentOptions;
        }

        public List<PaymentOptionContract> Convert(ICollection<PaymentOption> paymentOptions)
        {
            // Works like the other direction: a null collection gives null, and null entries are
            // skipped.
            if (paymentOptions == null)
            {
                return null;
            }

            var paymentOptionContracts = new List<PaymentOptionContract>();
            foreach (PaymentOption paymentOption in paymentOptions)
            {
                PaymentOptionContract newPaymentOptionContract = Convert(paymentOption);
                if (newPaymentOptionContract != null)
                {
                    paymentOptionContracts.Add(newPaymentOptionContract);
                }
            }
            return paymentOptionContracts;
        }

        public PaymentOption Convert(PaymentOptionContract paymentOptionContract)
        {
            if (paymentOptionContract == null)
            {
                return null;
            }

            // A contract type with no named counterpart becomes ClientUnknown instead of causing
            // an error.
            return new PaymentOption(paymentOptionsTypeConverter.Convert(paymentOptionContract.paymentOptionsType));
        }

        public PaymentOptionContract Convert(PaymentOption paymentOption)
        {
            if (paymentOption == null)
            {
                return null;
            }

            // The contract is built with its parameterless constructor, and the object initializer
            // sets its type.
            return new PaymentOptionContract()
            {
                paymentOptionsType = paymentOptionsTypeConverter.Convert(paymentOption.paymentOptionsType)
            };
        }
    }
}
