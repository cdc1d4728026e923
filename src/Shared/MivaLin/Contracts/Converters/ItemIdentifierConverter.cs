/*
 * Converts item identifiers between contract and model, copying the id and code. The two
 * directions use different collection shapes. Contracts arrive as a HashSet and leave as a List of
 * models, while models arrive as a HashSet and leave as a HashSet of contracts.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ItemIdentifierConverter
    {
        /// <summary>
        /// The list's order follows the HashSet's enumeration, which has no defined order. A null
        /// set gives null, and null elements are skipped.
        /// </summary>
        public List<ItemIdentifier> Convert(HashSet<ItemIdentifierContract> itemIdentifierContracts)
        {
            if(itemIdentifierContracts == null)
            {
                return null;
            }

            List<ItemIdentifier> itemIdentifiers = new List<ItemIdentifier>();

            foreach (ItemIdentifierContract itemIdentifierContract in itemIdentifierContracts)
            {
                ItemIdentifier itemIdentifier = Convert(itemIdentifierContract);
                if(itemIdentifier != null)
                {
                    itemIdentifiers.Add(itemIdentifier);
                }
            }

            return itemIdentifiers;
        }


        /// <summary>
        /// Contracts are added to a HashSet, so entries that are equal under
        /// ItemIdentifierContract's own equality collapse into one. Add just returns false for a
        /// repeated entry.
        /// </summary>
        public HashSet<ItemIdentifierContract> Convert(HashSet<ItemIdentifier> itemIdentifiers)
        {
            if(itemIdentifiers == null)
            {
                return null;
            }

            HashSet<ItemIdentifierContract> itemIdentifierContracts = new HashSet<ItemIdentifierContract>();

            foreach (ItemIdentifier itemIdentifier in itemIdentifiers)
            {
                ItemIdentifierContract itemIdentifierContract = Convert(itemIdentifier);
                if(itemIdentifierContract != null)
                {
                    itemIdentifierContracts.Add(itemIdentifierContract);
                }
            }

            return itemIdentifierContracts;
        }

        /// <summary>
        /// Null gives null, which both collection overloads then omit.
        /// </summary>
        public ItemIdentifier Convert(ItemIdentifierContract itemIdentifierContract)
        {
            if(itemIdentifierContract == null)
            {
                return null;
            }

            return new ItemIdentifier(itemIdentifierContract.id, itemIdentifierContract.code);
        }

        public ItemIdentifierContract Convert(ItemIdentifier itemIdentifier)
        {
            if(itemIdentifier == null)
            {
                return null;
            }

            return new ItemIdentifierContract(itemIdentifier.id, itemIdentifier.code);
        }
    }
}
