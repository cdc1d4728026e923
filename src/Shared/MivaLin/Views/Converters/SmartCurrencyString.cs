/*
 * Splits a formatted currency string into character ranges for the number, its decimal digits and
 * the currency symbol, so each part can be styled separately. CurrencyPositivePattern 0 or 2 puts
 * the symbol first; any other value treats the symbol as trailing. When shouldResizeDecimal is
 * set, the offsets assume exactly two decimal digits after a one-character separator. Otherwise
 * the decimal range is empty and the number range covers everything but the symbol.
 */
using System.Globalization;

namespace Shared.MivaLin.Views.Converters
{
    public class SmartCurrencyString
    {
        int currencyLength;
        bool isLeft;
        bool shouldResizeDecimal;
        /// <summary>
        /// Length of the whole formatted text; every range is measured from it.
        /// </summary>
        int length;

        public SmartCurrencyString(string text, bool shouldResizeDecimal, NumberFormatInfo numberFormatInfo)
        {
            currencyLength = numberFormatInfo.CurrencySymbol.Length;
            this.shouldResizeDecimal = shouldResizeDecimal;
            length = text.Length;

            isLeft = isStartsWithSymbol(numberFormatInfo.CurrencyPositivePattern);
        }

        public SmartRange GetPriceRange()
        {
            if (isLeft)
            {
                return LeftGetPriceRange();
            }
            return RightGetPriceRange();
        }

        public SmartRange GetDecimalRange()
        {
            if (isLeft)
            {
                return LeftGetDecimalRange();
            }
            return RightGetDecimalRange();
        }

        public SmartRange GetSymbolRange()
        {
            if (isLeft)
            {
                return LeftGetSymbolRange();
            }
            return RightGetSymbolRange();
        }

        bool isStartsWithSymbol(int pattern)
        {
            if (pattern == 0 || pattern == 2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Example "12.34$": resizing gives start 0 and length 6 - 1 - 3 = 2, which is "12" without
        /// the separator.
        /// </summary>
        SmartRange RightGetPriceRange()
        {
            if (shouldResizeDecimal)
            {
                var rangeLength = length - currencyLength - 3;
                return new SmartRange(0, rangeLength);
            }
            else
            {
                var rangeLength = length - currencyLength;
                return new SmartRange(0, rangeLength);
            }
        }

        SmartRange RightGetDecimalRange()
        {
            if (shouldResizeDecimal)
            {
                // The start skips the separator after the price end, so it lands on the first
                // decimal.
                var rangeStart = length - currencyLength - 2;
                var rangeLength = 2;
                return new SmartRange(rangeStart, rangeLength);
            }
            else
            {
                return new SmartRange(0, 0);
            }
        }

        /// <summary>
        /// The trailing symbol occupies the last currencyLength characters, for example start 5 and
        /// length 1 in "12.34$".
        /// </summary>
        SmartRange RightGetSymbolRange()
        {
            var rangeStart = length - currencyLength;
            var rangeLength = currencyLength;
            return new SmartRange(rangeStart, rangeLength);
        }

        /// <summary>
        /// Example "$12.34" (length 6, symbol length 1): resizing gives start 1 and length 3, which
        /// is "12.". That leaves "34" for the decimal range starting at 4.
        /// </summary>
        SmartRange LeftGetPriceRange()
        {
            if (shouldResizeDecimal)
            {
                var rangeStart = currencyLength;
                var rangeLength = length - currencyLength - 2;
                return new SmartRange(rangeStart, rangeLength);
            }
            else
            {
                var rangeStart = currencyLength;
                var rangeLength = length - currencyLength;
                return new SmartRange(rangeStart, rangeLength);
            }
        }

        SmartRange LeftGetDecimalRange()
        {
            if (shouldResizeDecimal)
            {
                var rangeStart = length - 2;
                var rangeLength = 2;
                return new SmartRange(rangeStart, rangeLength);
            }
            else
            {
                return new SmartRange(0, 0);
            }
        }

        SmartRange LeftGetSymbolRange()
        {
            return new SmartRange(0, currencyLength);
        }
    }

    /// <summary>
    /// A start and length pair with a precomputed exclusive end: SmartRange(4, 2) has end 6.
    /// </summary>
    public class SmartRange
    {
        public int start { get; }
        public int end { get; }
        public int length { get; }

        public SmartRange(int start, int length)
        {
            this.start = start;
            this.end = start + length;
            this.length = length;
        }
    }
}
