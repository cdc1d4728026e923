/*
 * Converts item data extenders in both directions between contract and model, copying only the id
 * and type of each. It implements the interface that ItemConverter resolves. The list overloads
 * call the two virtual single-item methods, so a subclass that overrides those also changes how
 * whole lists are mapped.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ItemDataExtenderConverter : IItemDataExtenderConverter
    {

        /// <summary>
        /// A null list gives null. Null elements are dropped, so a two-entry input with one null
        /// yields a one-entry list.
        /// </summary>
        public List<ItemDataExtender> Convert(List<ItemDataExtenderContract> itemDataExtenderContracts)
        {
            if(itemDataExtenderContracts == null)
            {
                return null;
            }

            List<ItemDataExtender> itemDataExtenders = new List<ItemDataExtender>();
            foreach (ItemDataExtenderContract itemDataExtenderContract in itemDataExtenderContracts)
            {
                ItemDataExtender itemDataExtender = Convert(itemDataExtenderContract);
                if(itemDataExtender != null)
                {
                    itemDataExtenders.Add(itemDataExtender);
                }
            }

            return itemDataExtenders;
        }


        /// <summary>
        /// Same rules as the contract-to-model list overload: null gives null, and null elements
        /// are skipped.
        /// </summary>
        public List<ItemDataExtenderContract> Convert(List<ItemDataExtender> itemDataExtenders)
        {
            if(itemDataExtenders == null)
            {
                return null;
            }

            List<ItemDataExtenderContract> itemDataExtenderContracts = new List<ItemDataExtenderContract>();
            foreach (ItemDataExtender itemDataExtender in itemDataExtenders)
            {
                ItemDataExtenderContract itemDataExtenderContract = Convert(itemDataExtender);
                if(itemDataExtenderContract != null)
                {
                    itemDataExtenderContracts.Add(itemDataExtenderContract);
                }
            }

            return itemDataExtenderContracts;
        }

        /// <summary>
        /// Virtual, so a subclass can map more than id and type. The list overload going this way
        /// routes every element through here.
        /// </summary>
        public virtual ItemDataExtender Convert(ItemDataExtenderContract itemDataExtenderContract)
        {
            if(itemDataExtenderContract == null)
            {
                return null;
            }

            return new ItemDataExtender(itemDataExtenderContract.id, itemDataExtenderContract.type);
        }

        public virtual ItemDataExtenderContract Convert(ItemDataExtender itemDataExtender)
        {
            if(itemDataExtender == null)
            {
                return null;
            }

            return new ItemDataExtenderContract(itemDataExtender.id, itemDataExtender.type);
        }
    }
}
