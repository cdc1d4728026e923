/*
 * Turns currency contracts into Currency objects, one at a time or as an array that keeps the
 * input order; a null input gives null at either level.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model.App;

namespace Shared.MivaLin.Contracts.Converters.App
{
    public class CurrencyConverter
    {
        public Currency[] Convert(List<CurrencyContract> contracts)
        {
            if (contracts == null)
                return null;

            // One slot per contract, so a null contract leaves a null slot instead of being
            // dropped.
            Currency[] res = new Currency[contracts.Count];

            for (int i = 0; i < contracts.Count; i++)
            {
                CurrencyContract contract = contracts[i];
                res[i] = Convert(contract);
            }

            return res;
        }

        public Currency Convert(CurrencyContract contract)
        {
            if (contract == null)
                return null;

            // A missing code is replaced with "en-US" and written back onto the contract itself,
            // so the caller's object changes too.
            if (contract.code == null)
            {
                contract.code = "en-US";
            }
           
            return new Currency(contract.code, contract.symbol, contract.name);
        }
    }
}
