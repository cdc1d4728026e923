/*
 * Describes an app user with contact data, device fields, an integer trust level, an optional
 * member record and a token; the Obsolete attribute points callers to the device and shopper
 * contracts.
 */
using System;

namespace Shared.MivaLin.Contracts.Model{
	[Obsolete("AppUserContract is deprecated, please use DeviceContract / ShopperContract instead. [3.13.0]")]
	public class AppUserContract {
		public long id { get; set; }

		public string name { get; set; }

		public string address { get; set; }

		public string email { get; set; }

		public string phone { get; set; }

		public string uuid { get; set; }

		public string customerBarcode { get; set; }

		public string appVersion { get; set; }

		public int trustLevel { get; set; }

		public MemberContract member { get; set; }

		public String token { get; set; }

		public AppUserContract() { }
	}
}
