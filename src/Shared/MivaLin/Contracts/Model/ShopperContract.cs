/*
 * Describes a shopper through a customer id, blocked and tracked flags, EULA approval,
 * paid-transaction and returning flags, extenders, and a reliability that pairs an integer score
 * with a trust label.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
	public class ShopperContract {
		public long id { get; set; }
		public string customerId { get; set; }
		public bool blocked { get; set; }
		public string approvedEula { get; set; }
		public bool hasPaidTransaction { get;set;}
		public bool returning { get; set; }
        public string name { get; set; }
		public List<ShopperDataExtenderContract> dataExtenders { get; set; }
		public ShopperReliabilityContract reliability { get; set; }
		public bool tracked {get; set;}

		public ShopperContract() { }
	}

	public class ShopperReliabilityContract {
		public int score { get; set; }
		public TrustLabelContract label { get; set; }

		public ShopperReliabilityContract() { }
	}
}
