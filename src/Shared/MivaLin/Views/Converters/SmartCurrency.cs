/*
 * Formats and parses money and numbers with one cached NumberFormatInfo, built from the app's
 * culture plus an optional currency-symbol override. The format is created on first use and
 * rebuilt only by updateInfo or by assigning numberFormatInfo. SmartDecimalParse accepts input
 * typed with either the device culture's decimal separator or this format's separator. The
 * formatting helpers render with this format.
 */
using System;
using System.Globalization;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Views.Converters
{
    public static class SmartCurrency
    {
        
        static NumberFormatInfo _numberFormatInfo;
        public static NumberFormatInfo numberFormatInfo
        {
			get
			{
				if (_numberFormatInfo == null)
				{
                    _numberFormatInfo = getCultureInfo();
				}
				return _numberFormatInfo;
			}
			set
			{
				_numberFormatInfo = value;
			}
        }

        /// <summary>
        /// The TryParse result is ignored, so text that cannot be parsed yields 0. value must not
        /// be null, because of the Contains calls below.
        /// </summary>
        public static decimal SmartDecimalParse(this string value)
        {
            decimal output;
            decimal.TryParse(value, NumberStyles.AllowCurrencySymbol | NumberStyles.Currency | NumberStyles.AllowThousands, numberFormatInfo, out output);

            string cultureDecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string currencyDecimalSeparator = SmartCurrency.numberFormatInfo.NumberDecimalSeparator;
            bool strIsDecimal = value.Contains(".") || value.Contains(cultureDecimalSeparator) || value.Contains(currencyDecimalSeparator);
            string outputStr = output.ToString();
            // The result is accepted when the input and the parsed number agree on having a
            // decimal part. Example: the format uses ',' for decimals and '.' for grouping, and
            // the device uses '.'. Then "1.5" first parses as 15, the mismatch replaces '.' with
            // ',', and the retry returns 1.5.
            if ((outputStr.Contains(".") || outputStr.Contains(currencyDecimalSeparator)) == strIsDecimal)
            {
                return output;
            }
            else
            {
                if (value.Contains(currencyDecimalSeparator))
                {
                    return output;
                } else if (value.Contains(cultureDecimalSeparator))
                {
                    value = value.Replace(cultureDecimalSeparator, currencyDecimalSeparator);
                    return value.SmartDecimalParse();
                } else if (value.Contains("."))
                {
                    value = value.Replace(".", currencyDecimalSeparator);
                    return value.SmartDecimalParse();
                } else
                {
                    return output;
                }
            }
        }     

        public static string SmartParseCurrencyString(this string value)
        {
            return value.SmartDecimalParse().SmartDecimalToCurrencyString();
        }

        public static string SmartDecimalToCurrencyString(this decimal value)
        {
            return value.ToString("C2", numberFormatInfo);
        }
        
        public static string SmartDoubleToString(this double value, int decimalLength = 2)
        {
            // Formats with the current culture, then swaps '.' for this format's separator. For
            // example, 3.14159 with two digits gives "3,14" when that separator is ','.
            var stringValue = String.Format("{0:F" + decimalLength + "}", value);

            string separator = numberFormatInfo.NumberDecimalSeparator;
            if (stringValue.Contains("."))
            {
                stringValue = stringValue.Replace(".", separator);
            }

            return stringValue;
        }
        
        public static string GetNumberDecimalSeparator()
        {
            return numberFormatInfo.NumberDecimalSeparator;
        }

        public static void updateInfo()
        {
            numberFormatInfo = getCultureInfo();
        }

        /// <summary>
        /// A non-empty override replaces the culture's currency symbol on the returned format.
        /// </summary>
        static NumberFormatInfo getCultureInfo()
        {
            var culture = CultureUtils.GetCulture();
            var currencyOverride = CultureUtils.getCurrencySymbolOverride(culture);
            var numberFormat = CultureUtils.GetCultureInfo(culture).NumberFormat;
            if (!String.IsNullOrEmpty(currencyOverride))
            {
                numberFormat.CurrencySymbol = currencyOverride;
            }
            return numberFormat;
        }
    }
}
