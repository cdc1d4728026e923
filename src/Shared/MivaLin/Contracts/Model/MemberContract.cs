/*
 * Member record with a customer string and EULA approval; its extenders are ShopperDataExtender
 * objects, a different type from ShopperDataExtenderContract.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
	public class MemberContract
	{
		public long id { get; set; }

		public string customer { get; set; }

		public string approvedEula { get; set; }

		public List<ShopperDataExtender> dataExtenders { get; set; }

		public MemberContract() { }	
	}
}
