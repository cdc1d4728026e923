/*
 * Wraps a payment option type and derives from it a localization key and an image file name. Only
 * the type is serialized, so titleKey and imageName are recomputed from it after deserialization.
 */
namespace Shared
{
    public class PaymentOption : ISerializable, IDeserializable<PaymentOption>
    {
        public PaymentOptionsType paymentOptionsType { get; set; }
        public string titleKey
        {
            get
            {
                // Maps each listed type to its key; any type not listed yields "".
                return paymentOptionsType == PaymentOptionsType.CreditCard ? "paymentOptionCreditCard" :
                        (paymentOptionsType == PaymentOptionsType.Cashier ? "paymentOptionCashier" :
                        (paymentOptionsType == PaymentOptionsType.AliPay ? "paymentOptionAlipay" :
                        (paymentOptionsType == PaymentOptionsType.WeChat ? "paymentOptionWeChat" :
                        (paymentOptionsType == PaymentOptionsType.ICBC ? "paymentOptionICBC" :
                        (paymentOptionsType == PaymentOptionsType.DigitalWallet ? "paymentOptionDigitalWallet" : 
                        (paymentOptionsType == PaymentOptionsType.OTH ? "paymentOptionOTH" : 
                        (paymentOptionsType == PaymentOptionsType.PaymentTower ? "paymentOptionPaymentTower" : "")))))));
            }

            // The private setters discard any value, so assigning these properties changes
            // nothing.
            private set
            {

            }
        }
        public string imageName
        {
            get
            {
                // For example, CreditCard gives "paymentOptionCreditCard.png".
                return titleKey + ".png";
            }

            private set
            {

            }
        }

        public PaymentOption()
        {

        }

        public PaymentOption(PaymentOptionsType paymentOptionsType)
        {
            this.paymentOptionsType = paymentOptionsType;
        }

        /// <summary>
        /// flags is ignored; the enum is the whole payload, and Deserialize reads it back in one
        /// matching step.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteEnum(this.paymentOptionsType);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.paymentOptionsType = deserializer.ReadEnum<PaymentOptionsType>();
        }
    }
}
