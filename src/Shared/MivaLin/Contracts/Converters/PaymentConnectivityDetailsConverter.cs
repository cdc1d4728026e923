/*
 * Converts mobile payment connectivity details between contract and model form, in both
 * directions, one at a time or as lists. The element type picks the list overload, which calls the
 * matching single overload for each entry. A null list gives null, and entries that convert to
 * null are dropped.
 */
using System.Collections.Generic;
using Shared.MivaLin.Model;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class PaymentConnectivityDetailsConverter
    {
        public List<MobilePaymentConnectivityDetails> Convert(List<MobilePaymentConnectivityDetailsContract> paymentDetailsContracts)
        {
            if (paymentDetailsContracts == null)
            {
                return null;
            }

            // For example, 4 contracts with one null give 3 model objects.
            var paymentDetailsTypes = new List<MobilePaymentConnectivityDetails>();
            foreach (var paymentDetailsContract in paymentDetailsContracts)
            {
                var newpaymentDetailsType = Convert(paymentDetailsContract);
                if (newpaymentDetailsType != null)
                {
                    paymentDetailsTypes.Add(newpaymentDetailsType);
                }
            }
            return paymentDetailsTypes;
        }

        public List<MobilePaymentConnectivityDetailsContract> Convert(List<MobilePaymentConnectivityDetails> paymentDetailsList)
        {
            if (paymentDetailsList == null)
            {
                return null;
            }

            // The same skipping rule holds in this direction, so null details never reach the
            // contract list.
            var paymentDetailsTypeContracts = new List<MobilePaymentConnectivityDetailsContract>();
            foreach (var paymentDetails in paymentDetailsList)
            {
                var newPaymentDetailsTypeContract = Convert(paymentDetails);
                if (newPaymentDetailsTypeContract != null)
                {
                    paymentDetailsTypeContracts.Add(newPaymentDetailsTypeContract);
                }
            }
            return paymentDetailsTypeContracts;
        }

        /// <summary>
        /// Contract to model passes site, rang, merchantId, hmacKey, dddSecureUrl, paymentUrl and
        /// minAmountFor3DS, in that order; no id is passed here.
        /// </summary>
        public MobilePaymentConnectivityDetails Convert(MobilePaymentConnectivityDetailsContract paymentDetailsContract)
        {
            if (paymentDetailsContract == null)
            {
                return null;
            }

            return new MobilePaymentConnectivityDetails(paymentDetailsContract.site, paymentDetailsContract.rang, 
                                                        paymentDetailsContract.merchantId, paymentDetailsContract.hmacKey,
                                                        paymentDetailsContract.dddSecureUrl, paymentDetailsContract.paymentUrl, 
                                                        paymentDetailsContract.minAmountFor3DS);
        }

        /// <summary>
        /// Model to contract also passes the model's id as the first argument, ahead of the same
        /// seven fields, so the id reaches the contract only in this direction.
        /// </summary>
        public MobilePaymentConnectivityDetailsContract Convert(MobilePaymentConnectivityDetails paymentDetails)
        {
            if (paymentDetails == null)
            {
                return null;
            }

            return new MobilePaymentConnectivityDetailsContract(paymentDetails.id, paymentDetails.site, 
                                                        paymentDetails.rang, paymentDetails.merchantId, paymentDetails.hmacKey,
                                                        paymentDetails.dddSecureUrl, paymentDetails.paymentUrl, 
                                                        paymentDetails.minAmountFor3DS);
        }
    }
}
