/*
 * Produces the display text for item-like models: the name of a plain item, or the description of
 * a weight-signature header or a linked item.
 */
using System;
using Shared.MivaLin.Views.Converters;

namespace Shared.MivaLin.Views.Converters
{
    public class ItemNameConverter
    {               

        public string Convert(Item item) 
        {
            string itemName = item.name;

            IConfigurationFlag flag = SmartResolver.GetInstance<IConfigurationFlag>();
            // When the configuration flag enables it, department items get a localized title and "
            // - " in front of the name, giving "<title> - Bread".
            if(item is DepartmentItem && flag.showDepartmentRowPrefix())
            {
                itemName = LanguageUtils.LocalizedString("departmentSaleLineTitle") + " - " + itemName;
            }

            return itemName;
        }

		public string Convert(ItemWeightSignatureHeader weightSignature) {
			return weightSignature.description;
		}

		public string Convert(LinkedItem linkedItem) {
			return linkedItem.description;
		}
    }

}
