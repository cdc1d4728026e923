/*
 * Converts language contracts into Language objects built from code, name and local name.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model.App;

namespace Shared.MivaLin.Contracts.Converters
{
    public class LanguageConverter
    {
        public List<Language> Convert(List<LanguageContract> contracts)
        {
            // A null list gives an empty list, not null, and null entries stay as null elements,
            // so the result always has as many entries as the input.
            List<Language> result = new List<Language>();

            if (contracts == null)
            {
                return result;
            }

            foreach (var contract in contracts)
            {
                result.Add(Convert(contract));
            }

            return result;
        }

        public Language Convert(LanguageContract contract)
        {
            if (contract == null)
            {
                return null;
            }

            return new Language(contract.code, contract.name, contract.localName);
        }
    }
}
