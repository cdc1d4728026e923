/*
 * Maps payment option types between the contract enum and the model enum by matching names, in
 * both directions. Eight values have a same-named counterpart on each side: CreditCard, Cashier,
 * AliPay, WeChat, ICBC, DigitalWallet, OTH and PaymentTower.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class PaymentOptionsTypeConverter
    {
        public PaymentOptionsType Convert(PaymentOptionsTypeContract paymentOptionsTypeContract)
        {
            // Any other contract value, including ClientUnknown or a number outside the declared
            // members, reaches the default case and becomes the model's ClientUnknown.
            switch (paymentOptionsTypeContract)
            {
                case PaymentOptionsTypeContract.CreditCard:
                    return PaymentOptionsType.CreditCard;
                case PaymentOptionsTypeContract.Cashier:
                    return PaymentOptionsType.Cashier;
                case PaymentOptionsTypeContract.AliPay:
                    return PaymentOptionsType.AliPay;
                case PaymentOptionsTypeContract.WeChat:
                    return PaymentOptionsType.WeChat;
                case PaymentOptionsTypeContract.ICBC:
                    return PaymentOptionsType.ICBC;
                case PaymentOptionsTypeContract.DigitalWallet:
                    return PaymentOptionsType.DigitalWallet;
                case PaymentOptionsTypeContract.OTH:
                    return PaymentOptionsType.OTH;
                case PaymentOptionsTypeContract.PaymentTower:
                    return PaymentOptionsType.PaymentTower;
                // A new payment type needs a case here and in the reverse switch; otherwise it
                // maps to ClientUnknown without any error.
                default:
                    return PaymentOptionsType.ClientUnknown;
            }
        }

        public PaymentOptionsTypeContract Convert(PaymentOptionsType paymentOptionsType)
        {
            // The reverse switch lists the same eight names, so those values come back unchanged
            // after a round trip; every other model value, ClientUnknown included, becomes the
            // contract's ClientUnknown.
            switch (paymentOptionsType)
            {
                case PaymentOptionsType.CreditCard:
                    return PaymentOptionsTypeContract.CreditCard;
                case PaymentOptionsType.Cashier:
                    return PaymentOptionsTypeContract.Cashier;
                case PaymentOptionsType.AliPay:
                    return PaymentOptionsTypeContract.AliPay;
                case PaymentOptionsType.WeChat:
                    return PaymentOptionsTypeContract.WeChat;
                case PaymentOptionsType.ICBC:
                    return PaymentOptionsTypeContract.ICBC;
                case PaymentOptionsType.DigitalWallet:
                    return PaymentOptionsTypeContract.DigitalWallet;
                case PaymentOptionsType.OTH:
                    return PaymentOptionsTypeContract.OTH;
                case PaymentOptionsType.PaymentTower:
                    return PaymentOptionsTypeContract.PaymentTower;
                default:
                    return PaymentOptionsTypeContract.ClientUnknown;
            }
        }
    }
}
