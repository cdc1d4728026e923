/*
 * Reads device identity from the application lifecycle manager. It prefers the Device record and
 * falls back to the older AppUser record. The customer id also checks the current shopper between
 * the two. Each call resolves the manager again.
 */
using System.Text.RegularExpressions;

namespace Shared
{
	public static class DeviceUtils
	{
		public static long? getId()
		{
			return getDevice()?.id ?? getAppUser()?.id;
		}

		public static string getUuid()
		{
			return getDevice()?.uuid ?? getAppUser()?.uuid;
		}

		public static string getCustomerId()
		{
			return getDevice()?.customerId ?? getShopper()?.customerId ?? getAppUser()?.member?.customerId;
		}

		public static string getAppVersion()
		{
			// Removes every character except digits and dots, so "v 3.1 beta" becomes "3.1".
			return Regex.Replace(LanguageUtils.LocalizedString("mivalin"), "[^0-9.]", "");
		}

		public static bool hasDevice()
		{
			return getDevice() != null || getAppUser() != null;
		}

		public static void clearDevice()
		{
			// Clears both records, so hasDevice returns false afterwards.
			var applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
			applicationLifecycleManager.SetDevice(null);
			applicationLifecycleManager.SetAppUser(null);
		}

		#region Private methods

		private static AppUser getAppUser()
		{
			var applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
			return applicationLifecycleManager.GetAppUser();
		}

		private static Device getDevice()
		{
			var applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
			return applicationLifecycleManager.GetDevice();
		}
		
		private static Shopper getShopper()
		{
			var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			return transactionLifecycleManager.GetShopper();
		}

		#endregion
	}
}
