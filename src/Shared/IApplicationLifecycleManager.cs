/*
 * Contract for app-wide session values: server address, selected language, device, app user and
 * app configuration, each with a paired getter and setter, plus two read-only attribute objects.
 * As a saved-state owner it also saves and restores this state, and it exposes Reset.
 */
namespace Shared
{
	public interface IApplicationLifecycleManager : ISavedStateOwner
	{
		UnmutableAttributes GetUnmutableAttributes();
		ApplicationAttributes GetApplicationAttributes();

		string GetServerIp();
		void SetServerIp(string serverIp);

		/// <summary>
		/// The selected language is held as an integer index, not as a language code.
		/// </summary>
		int GetSelectedLanguage();
		void SetSelectedLanguage(int index);

		Device GetDevice();
		void SetDevice(Device device);

		AppUser GetAppUser();
		void SetAppUser(AppUser appUser);

		SmartAppConfiguration GetAppConfiguration();
		void SetAppConfiguration(SmartAppConfiguration appConfiguration);

		void Reset();
	}
}
