/*
 * Signs in with the app version, uuid and optional device type in SignInData. It then stores the
 * returned AppUser in the application lifecycle manager and sets Success.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class SignInData
	{
		public string appVersion { get; }
		public string uuid { get; }
		public DeviceType? deviceType { get; }

		public SignInData(string appVersion, string uuid, DeviceType? deviceType)
		{
			this.appVersion = appVersion;
			this.uuid = uuid;
			this.deviceType = deviceType;
		}
	}

	public class SignInV3ActionHandler : SignInActionHandlerBase, ISignInV3ActionHandler
	{
		#region Private members

		private SignInData signInData;

		#endregion

		#region SignInV3ActionHandler implementation

		public void Initialize(SignInData signInData)
		{
			// Must be set before ExecuteAsync, which passes this data to the service agent.
			this.signInData = signInData;
		}

		#endregion

		#region ActionHandlerBase implementation

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			SmartLogger.log(GetType().Name, "Executing sign in");

			var serviceAgent = SmartResolver.GetInstance<ISignInV3ServiceAgent>();
			serviceAgent.Initialize(signInData, callback);
			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		#endregion

		#region SignInActionHandlerBase implementation

		private void callback(AppUser appUser)
		{
			// The id is logged before the new AppUser is stored, so it shows the device id or the
			// previous user id rather than the returned one.
			SmartLogger.log(GetType().Name, "Sign in ended - appUserId - " + DeviceUtils.getId());

			var applicationlifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
			applicationlifecycleManager.SetAppUser(appUser);
			
			// Success is set even when the returned user is null.
			generateOutcome();
		}

		#endregion
	}
}
