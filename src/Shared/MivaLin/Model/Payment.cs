/*
 * Payment record for one order, holding paymentAuthNo, a payment token and an amount, each stored
 * as given by the constructor.
 */
using Newtonsoft.Json;

namespace Shared.MivaLin.Model
{
    public class Payment
    {
        public long orderId { get; set; }
        public string paymentAuthNo { get; set; }
        public string paymentToken { get; set; }
        public double amount { get; set; }

        public Payment(long orderId, string paymentAuthNo, string paymentToken, double amount)
        {
            this.orderId = orderId;
            this.paymentAuthNo = paymentAuthNo;
            this.paymentToken = paymentToken;
            this.amount = amount;
        }
    }

}
