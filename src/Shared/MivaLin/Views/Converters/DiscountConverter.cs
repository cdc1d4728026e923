/*
 * Adds up the reduction prices of a reward list into one discount value.
 */
using System;
using System.Collections.Generic;

namespace Shared.MivaLin.Views.Converters
{
	public class DiscountConverter
	{
		public double Convert(List<PriceReductionReward> rewards)
		{
			double value = 0;
			// A null list returns 0. A non-zero sum is rounded to two places, so 0.5 and 1.256
			// give 1.76.
			if(rewards != null)
			{
				foreach (PriceReductionReward reward in rewards)
				{
					value += reward.reductionPrice;
				}

				if (value.CompareTo(0) != 0)
				{
					value = Math.Round(value, 2);
				}
			}

			return value;
		}
	}
}
