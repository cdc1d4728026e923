/*
 * Payment connectivity settings that a store contract carries.
 */
using System;

namespace Shared.MivaLin.Contracts.Model
{
    public class MobilePaymentConnectivityDetailsContract
    {
        public long id { get; set; }

        public string site { get; set; }

        public string rang { get; set; }

        public string merchantId { get; set; }

        public string hmacKey { get; set; }

        public string dddSecureUrl { get; set; }

        public string paymentUrl { get; set; }

        public Double minAmountFor3DS { get; set; }
        
        /// <summary>
        /// Leaves every property at its default: zero for id and minAmountFor3DS, and null for the
        /// strings.
        /// </summary>
        public MobilePaymentConnectivityDetailsContract() { }
        
        /// <summary>
        /// Assigns each argument to the property of the same name, in the order listed, with no
        /// validation.
        /// </summary>
        public MobilePaymentConnectivityDetailsContract(long id, string site, string rang, string merchantId, string hmacKey,
            string dddSecureUrl, string paymentUrl, Double minAmountFor3DS)
        {
            this.id = id;
            this.site = site;
            this.rang = rang;
            this.merchantId = merchantId;
            this.hmacKey = hmacKey;
            this.dddSecureUrl = dddSecureUrl;
            this.paymentUrl = paymentUrl;
            this.minAmountFor3DS = minAmountFor3DS;
        }
    }
}
