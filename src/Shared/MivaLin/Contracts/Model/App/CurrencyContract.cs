/*
 * Data contract describing a currency by its code, symbol and name.
 */
namespace Shared.MivaLin.Contracts.Model.App
{
    public class CurrencyContract
    {
        public string code { get; set; }

        public string symbol { get; set; }

        public string name { get; set; }
    }
}
