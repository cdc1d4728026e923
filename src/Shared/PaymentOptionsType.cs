/*
 * Serialized through EnumJsonConverter; OSCases comes after ClientUnknown, so it is 9 and has no
 * PaymentOptionsTypeContract counterpart.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum PaymentOptionsType
    {
        CreditCard,
        Cashier,
        AliPay,
        WeChat,
        ICBC,
        DigitalWallet,
        OTH,
        PaymentTower,
        ClientUnknown,
        OSCases
    }
}
