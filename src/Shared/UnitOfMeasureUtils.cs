using System;
using Shared.MivaLin.Views.Converters;

namespace Shared
{
    public class UnitOfMeasureUtils
    {
        /// <summary>
        /// Get the corresponding keys for the value uom given
        /// </summary>
        /// <param name="valueUom">The unit of measurement that the value is on</param>
        /// <returns>The corresponding key</returns>
        public static string GetUomStringResourceKey(UnitOfMeasure valueUom = UnitOfMeasure.Gr)
        {
            UnitOfMeasure currentUnit = GetUnitOfMeasure();

            // Grams are shown only when both the configured unit and the value unit are grams. A
            // gram value under a kilogram setting uses kilograms.
            if (currentUnit == UnitOfMeasure.Gr && valueUom == UnitOfMeasure.Gr)
            {
                return "uom_gr";
            }
            else if (currentUnit == UnitOfMeasure.Lb)
            {
                // Pounds win whatever unit the value is in.
                return "uom_lb";
            }
            else
            {
                // This is the fallback for every other combination, including a configured gram
                // unit with a kilogram value.
                return "uom_kg";
            }
        }

        /// <summary>
        /// Get the weight string with the current unit of measurement.
        /// For this method the format will be {0} {1} -> weight {uom}
        /// </summary>
        /// <param name="valueUom">The unit of measurement that the value is on</param>
        /// <returns>A text that will be convert to weight with the uom at the end</returns>
        public static string GetFormattableWeightWithUomString(UnitOfMeasure valueUom = UnitOfMeasure.Gr)
        {
            string displayableUomString = LanguageUtils.LocalizedString(GetUomStringResourceKey(valueUom));
            string result = LanguageUtils.LocalizedString("formattableWeight");

            // If the localized format has no {uom} placeholder, it is returned unchanged.
            if (result.Contains("{uom}"))
            {
                result = result.Replace("{uom}", displayableUomString);
            }

            return result;
        }

        /// <summary>
        /// Get the string with the current unit of measurement.
        /// For this method the format will be "per {uom}".
        /// </summary>
        /// <param name="valueUom">The unit of measurement that the value is on</param>
        /// <returns>A text that will be convert to weight with the uom at the end</returns>
        public static string GetPerUomStringShort(UnitOfMeasure valueUom = UnitOfMeasure.Gr)
        {
            string displayableUomString = LanguageUtils.LocalizedString(GetUomStringResourceKey(valueUom));
            // The localized "perWeightUnit" string must contain a {0} slot for the unit.
            return string.Format(LanguageUtils.LocalizedString("perWeightUnit"), displayableUomString);
        }

        /// <summary>
        /// Get the displayable weight for scanned items where the unit of measurement is
        /// always Kg.
        /// </summary>
        /// <param name="scannedItem">The scanned item to get the displayable weight from</param>
        /// <returns>A displayable weight for this scanned item</returns>
        public static string GetScannedItemDisplayableWeight(ScannedItem scannedItem)
        {
            // Scanned item weights are held in kilograms and converted to the configured unit for
            // display.
            return GetDisplayableWeight(scannedItem.weight, UnitOfMeasure.Kg);
        }

        /// <summary>
        /// Get the displayable weight of the given value.
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="valueUom">The unit of measurement that the value is on</param>
        /// <returns>A displayable weight for the unit of measurement for this value</returns>
        public static string GetDisplayableWeight(double value, UnitOfMeasure valueUom = UnitOfMeasure.Gr)
        {
            UnitOfMeasure uom = GetUnitOfMeasure();
            WeightConverter converter = new WeightConverter();
            // Three decimals for kilograms and pounds, none for grams. For example, 1.25 kg shows
            // as "1.250", and in grams as "1250".
            int decimalPlaces = 3;
            if (uom == UnitOfMeasure.Gr)
            {
                decimalPlaces -= 3;
            }
            return SmartCurrency.SmartDoubleToString(converter.ConvertForDisplay(value, uom, valueUom), decimalPlaces);
        }

        /// <summary>
        /// Get the unit of measurement with fallback to kg.
        /// </summary>
        /// <returns>The unit of measurement</returns>
        public static UnitOfMeasure GetUnitOfMeasure()
        {
            UnitOfMeasure? uom = SmartResolver.GetInstance<IApplicationLifecycleManager>().GetAppConfiguration()?.generalConfiguration?.weightUnitOfMeasure;
            // If the configuration or its general section is missing, kilograms are used.
            return uom != null ? (UnitOfMeasure)uom : UnitOfMeasure.Kg;
        }
    }
}
