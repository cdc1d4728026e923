/*
 * Links a reduction amount to the promotion that produced it and to the scanned items it covers.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model{
	public class PriceReductionRewardContract {
		public double reductionPrice { get; set; }
		public PromotionContract relatedPormotion { get; set; }
		public List<ScannedItemContract> relatedItems { get; set; }

		public PriceReductionRewardContract(){ }

		/// <summary>
		/// Stores the arguments as given; relatedItems shares the caller's list.
		/// </summary>
		public PriceReductionRewardContract(double reductionPrice, PromotionContract relatedPormotion, List<ScannedItemContract> relatedItems) {
			this.reductionPrice = reductionPrice;
			this.relatedPormotion = relatedPormotion;
			this.relatedItems = relatedItems;
		}
	}
}
