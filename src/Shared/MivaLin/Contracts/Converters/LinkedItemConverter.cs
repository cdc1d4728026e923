/*
 * Maps linked item contracts to LinkedItem models, copying barcode, item id, description and units
 * unchanged. The list overload returns null for a null list and skips null entries.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class LinkedItemConverter
    {
        public List<LinkedItem> Convert(List<LinkedItemContract> linkedItemContracts)
        {
            if(linkedItemContracts == null)
            {
                return null;
            }

            List<LinkedItem> linkedItems = new List<LinkedItem>();
            foreach(LinkedItemContract linkedItemContract in linkedItemContracts)
            {
                LinkedItem linkedItem = Convert(linkedItemContract);
                if(linkedItem != null)
                {
                    linkedItems.Add(linkedItem);
                }
            }

            return linkedItems;
        }

        public LinkedItem Convert(LinkedItemContract linkedItemContract)
        {
            if(linkedItemContract == null)
            {
                return null;
            }

            // Arguments are positional and must keep the order barcode, itemId, description, units
            // that the LinkedItem constructor takes.
            return new LinkedItem(linkedItemContract.barcode,
                                linkedItemContract.itemId,
                                linkedItemContract.description,
                                linkedItemContract.units);
        }
    }
}
