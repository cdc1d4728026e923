/*
 * Reads shopper details from the current transaction's Shopper, falling back to the application's
 * AppUser where that record holds the value. The customer id falls back to DeviceUtils instead.
 * Each call resolves its manager again.
 */
using System.Collections.Generic;
using MivaLin.ServiceAgent;

namespace Shared
{
	public static class ShopperUtils
	{
		public static long? getShopperId()
		{
			return getShopper()?.id ?? getAppUser()?.id;
		}
		
		public static string getShopperName()
		{
			return getShopper()?.name ?? getAppUser()?.name;
		}

		public static double getTrustScore()
		{
			// Returns 0 when neither record exists.
			return getShopper()?.trustLevelScore ?? getAppUser()?.trustLevel ?? 0;
		}

		public static List<ShopperDataExtender> getDataExtenders()
		{
			return getShopper()?.dataExtenders ?? getAppUser()?.member?.dataExtenders;
		}
		
		public static string getCustomerId()
		{
			return getShopper()?.customerId ?? DeviceUtils.getCustomerId();
		}

		public static bool hasShopper()
		{
			return getShopper() != null || getAppUser() != null;
		}

		public static bool hasPaidTransaction()
		{
			return getShopper()?.hasPaidTransaction ?? false;
		}

		public static void clearShopper()
		{
			// The null-conditional skips the call if no manager resolves.
			SmartResolver.GetInstance<ITransactionLifecycleManager>()?.SetShopper(null);
		}

		public static TrustLabel? getTrustLabel()
		{
			// A missing shopper, a missing label or ClientUnknown all map to NewUser.
			if (getShopper()?.trustLabel == null || getShopper().trustLabel == TrustLabel.ClientUnknown)
			{
				return TrustLabel.NewUser;
			}

			return getShopper()?.trustLabel;
		}

		#region Private methods

		private static AppUser getAppUser()
		{
			var applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
			return applicationLifecycleManager.GetAppUser();
		}

		private static Shopper getShopper()
		{
			var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			return transactionLifecycleManager.GetShopper();
		}

		#endregion
	}
}
