/*
 * Works in the model-to-contract direction, reducing each Item to a SimpleItemContract that
 * carries only its id and type. A null list gives null and null entries are skipped.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class SimpleItemConverter
    {
        public List<SimpleItemContract> Convert(List<Item> items)
        {
            if(items == null)
            {
                return null;
            }

            List<SimpleItemContract> contracts = new List<SimpleItemContract>();

            foreach(Item item in items)
            {
                SimpleItemContract contract = Convert(item);
                if(contract != null)
                {
                    contracts.Add(contract);
                }
            }

            return contracts;
        }

        public SimpleItemContract Convert(Item item)
        {
            if(item == null)
            {
                return null;
            }

            // Only id and type are sent, and every other Item field is left out of the contract.
            return new SimpleItemContract(item.id, item.type);
        }
    }
}
