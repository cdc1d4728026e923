/*
 * Serialized through EnumJsonConverter; the same nine members as the start of PaymentOptionsType,
 * which adds OSCases at 9 after ClientUnknown at 8.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum PaymentOptionsTypeContract
    {
        CreditCard,
        Cashier,
        AliPay,
        WeChat,
        ICBC,
        DigitalWallet,
        OTH,
        PaymentTower,
        ClientUnknown
    }
}
