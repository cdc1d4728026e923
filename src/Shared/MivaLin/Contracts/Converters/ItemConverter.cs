/*
 * Builds Item models from item contracts, creating the DepartmentItem subtype when the contract's
 * type string asks for it. The constructor sets up four helper converters for the nested data
 * extenders, weight signatures, additional identifiers and promotions. The item data extender
 * converter is fetched from SmartResolver through its interface, so its implementation is whatever
 * is registered there. The other three are created directly.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ItemConverter
    {
        private IItemDataExtenderConverter itemDataExtenderConverter;
        private WeightSignatureDataExtenderConverter weightSignatureConverter;
        private ItemIdentifierConverter itemIdentifierConverter;
        private PromotionConverter promotionConverter;

        public ItemConverter()
        {
            this.itemDataExtenderConverter = SmartResolver.GetInstance<IItemDataExtenderConverter>();
            this.weightSignatureConverter = new WeightSignatureDataExtenderConverter();
            this.itemIdentifierConverter = new ItemIdentifierConverter();
            this.promotionConverter = new PromotionConverter();
        }

        /// <summary>
        /// The list is enumerated directly, so it must not be null. Null entries yield null items
        /// and are left out of the result.
        /// </summary>
        public List<Item> Convert(List<ItemContract> itemContracts)
        {
            List<Item> items = new List<Item>();
            foreach (ItemContract itemContract in itemContracts)
            {
                Item item = Convert(itemContract);
                if (item != null)
                {
                    items.Add(item);
                }
            }

            return items;
        }

        public Item Convert(ItemContract itemContract)
        {
            if (itemContract == null)
            {
                return null;
            }

            // The test is an exact, case-sensitive match on "DepartmentItem"; any other value,
            // null included, builds a plain Item. Both branches pass the same arguments in the
            // same order, so a change to one constructor call must be repeated in the other.
            if (itemContract.type == "DepartmentItem") {
                return new DepartmentItem(itemContract.id, itemContract.name, itemContract.description, itemContract.barcode, itemContract.type,
                    itemContract.price, itemContract.isOwn, itemDataExtenderConverter.Convert(itemContract.dataExtenders),
                    weightSignatureConverter.Convert(itemContract.signatureDataExtenders), weightSignatureConverter.Convert(itemContract.weightSignature),
                    itemIdentifierConverter.Convert(itemContract.additionalIdentifiers),
                    promotionConverter.Convert(itemContract.promotions));
            } 

            else{
                return new Item(itemContract.id, itemContract.name, itemContract.description, itemContract.barcode, itemContract.type,
                    itemContract.price, itemContract.isOwn, itemDataExtenderConverter.Convert(itemContract.dataExtenders),
                    weightSignatureConverter.Convert(itemContract.signatureDataExtenders), weightSignatureConverter.Convert(itemContract.weightSignature),
                    itemIdentifierConverter.Convert(itemContract.additionalIdentifiers),
                    promotionConverter.Convert(itemContract.promotions));
                }

           
        }
    }
}
