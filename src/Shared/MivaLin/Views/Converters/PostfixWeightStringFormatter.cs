/*
 * Formats weight text as the user types it. BaseWeightStringFormatter.format trims the text to a
 * maximum length and reformats after each character it removes.
 * PostfixWeightStringFormatter.reformatWeight normalises separators, keeps digits and the locale
 * separator, caps decimals at three and appends a space and the postfix. unformat strips the
 * postfix and any trailing separator.
 */
using Android.Graphics;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Shared.MivaLin.Views.Converters
{
	public class PostfixWeightStringFormatter : BaseWeightStringFormatter
	{
		private string numberDecimalSeparator = "";

		private int maxCharacters;
		protected string postfix;


		public PostfixWeightStringFormatter(int maxCharacters, string postfix)
		{
			this.postfix = postfix;
			this.maxCharacters = maxCharacters;
			var uom = UnitOfMeasureUtils.GetUnitOfMeasure();
			// Grams allow no separator, so points and commas are dropped: 12.5 becomes 125.
			numberDecimalSeparator = uom != UnitOfMeasure.Gr ? SmartCurrency.GetNumberDecimalSeparator() : "";
		}

		protected override string reformatWeight(string weight)
		{
			if (weight == null || weight.Length == 0)
			{
				return weight;
			}

			// Matches the postfix without its last letter, which is what remains after a backspace
			// on the unit. With kg, 12.5 k is cut to 12., removing the space and the last digit,
			// and is returned as 12. kg.
			var endsWithPostfix = weight.EndsWith(postfix.Substring(0, postfix.Length - 1),
				StringComparison.Ordinal);

			var indexToCut = weight.Length - postfix.Length - 1;
			if (endsWithPostfix && indexToCut >= 0)
			{
				weight = weight.Substring(0, indexToCut);
			}

			weight = weight.Replace(".", numberDecimalSeparator);
			weight = weight.Replace(",", numberDecimalSeparator);

			weight = Regex.Replace(weight, "[^\\d" + numberDecimalSeparator + "]", "");

			if (weight.Length == 0)
			{
				return weight;
			}

			if (!string.IsNullOrEmpty(numberDecimalSeparator))
			{
				// A lone separator becomes 0 followed by it, so . gives 0.
				if (weight.Equals(numberDecimalSeparator))
				{
					weight = "0" + numberDecimalSeparator;
				}
				else if (weight.EndsWith(numberDecimalSeparator))
				{
					// More than two parts means a second separator was just typed, so 1.2. loses
					// the trailing one and becomes 1.2.
					var split = weight.Split(numberDecimalSeparator);
					if (split.Length > 2)
					{
						weight = weight.Remove(weight.Length - numberDecimalSeparator.Length);
					}
				}
				else if (weight.Contains(numberDecimalSeparator))
				{
					var indexOfPostfix = weight.LastIndexOf(numberDecimalSeparator);
					// Removes trailing digits until at most three follow the last separator:
					// 1.23456 becomes 1.234.
					while (indexOfPostfix < weight.Length - 4)
					{
						weight = weight.Substring(0, weight.Length - 1);
					}
				}
			}

			return weight + " " + postfix;
		}

		public override string unformat(string weight)
		{
			// Assumes the postfix sits at the end after one space, so 12.5 kg loses three
			// characters. A trailing separator then goes too, so 12. becomes 12.
			if (weight.ToLower().Contains(postfix.ToLower()))
			{
				weight = weight.Substring(0, weight.Length - postfix.Length - 1);
			}

			if (!string.IsNullOrEmpty(numberDecimalSeparator) && weight.EndsWith(numberDecimalSeparator))
			{
				weight = weight.Remove(weight.Length - numberDecimalSeparator.Length);
			}

			return weight;
		}

		protected override int getMaxCharacters()
		{
			return maxCharacters;
		}
	}

	public abstract class BaseWeightStringFormatter
	{
		public string format(string weight)
		{
			// maxCharacters counts the whole formatted text, postfix included. With max 8, kg and
			// the separator ., 12.3456 kg shrinks to 12.345 kg and then to 12.34 kg.
			while (weight.Length > getMaxCharacters())
			{
				weight = reformatWeight((weight).Substring(0, weight.Length - 1));
			}
			return reformatWeight(weight);
		}

		public virtual string unformat(string weight)
		{
			return weight;
		}

		protected abstract string reformatWeight(string weight);

		protected abstract int getMaxCharacters();
	}
}
