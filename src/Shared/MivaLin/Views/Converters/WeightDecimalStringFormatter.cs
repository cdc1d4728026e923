/*
 * Reshapes a weight string so that its digits shift through a layout with three decimals.
 */
using System;
using System.Text;

namespace Shared.MivaLin.Views.Converters
{
    public class WeightDecimalStringFormatter : BaseWeightStringFormatter
    {
        private int maxCharacters;

        public WeightDecimalStringFormatter(int maxCharacters)
        {
            this.maxCharacters = maxCharacters;
        }
        
        protected override int getMaxCharacters() {
            return maxCharacters + 1;
        }
        
        protected override string reformatWeight(string weight) {
			var maxValueDecimalDigits = 4;
			// Examples: "1.2" is padded to "0.012", "0.0123" drops its leading zero to become
			// "0.123", and "1.2345" becomes "12.345". In the else branch, "5" becomes "0.005", and
			// a two-character text is left unchanged.
			if (weight.Contains(".") && weight.Length != 2) {
				if(weight.Length < maxValueDecimalDigits + 1) {
					weight = addLeadingZeroes(weight);
				} else {
					weight = weight.Replace(".", "");
					if(weight.Length > maxValueDecimalDigits && weight[0] != '0'){
						var stringBuilder = new StringBuilder(weight);
						stringBuilder.Insert(weight.Length-(maxValueDecimalDigits-1), ".");
						weight = stringBuilder.ToString();
					} else {
						if(weight[0] == '0') {
							weight = weight.Remove(0,1);
						}
						var stringBuilder = new StringBuilder(weight);
						stringBuilder.Insert(1, ".");
						weight = stringBuilder.ToString();
					}
				}
			} else {
				weight = (weight.Length == 1) ? "0.00"+weight : weight;
			}
			return weight;
		}

		private string addLeadingZeroes(string text){
			var zeroesOutput = text;
			zeroesOutput = zeroesOutput.Replace(".", "");
			// Each pass strips the point, prepends a zero and places the point after the first
			// digit, until five characters remain: "12" becomes "0.12", then "0.012".
			while (zeroesOutput.Length != 5){
				var stringBuilder = new StringBuilder(zeroesOutput.Replace(".", ""));
				stringBuilder.Insert(0, "0");
				stringBuilder.Insert(1, ".");
				zeroesOutput = stringBuilder.ToString();
			}
			return zeroesOutput;
		}
    }
}
