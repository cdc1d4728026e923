/*
 * Converts weights between grams and the configured unit, treating every unit other than Gr as
 * 1000 grams.
 */
namespace Shared.MivaLin.Views.Converters
{
	public class WeightConverter
	{
		/// <summary>
		/// 1500 in Gr shown with a non-Gr config gives 1.5; a non-Gr value of 2 shown in Gr gives
		/// 2000.
		/// </summary>
		public double ConvertForDisplay(double value, UnitOfMeasure cunfigUom, UnitOfMeasure valueUom = UnitOfMeasure.Gr)
		{

			switch (valueUom)
			{
				case UnitOfMeasure.Gr:
					switch (cunfigUom)
					{
						case UnitOfMeasure.Gr:
							return value;
						default:
							return value / 1000;
					}
				default:
					switch (cunfigUom)
					{
						case UnitOfMeasure.Gr:
							return value * 1000;
						default:
							return value;
					}
			}
		}

		/// <summary>
		/// Returns grams, so a non-Gr value of 1.25 becomes 1250.
		/// </summary>
		public double ConvertForService(UnitOfMeasure uom, double value)
		{
			switch (uom)
			{
				case UnitOfMeasure.Gr:
					return value;
				default:
					return value * 1000;
			}
		}
	}
}
