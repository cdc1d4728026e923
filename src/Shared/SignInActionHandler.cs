using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	/// <summary>
	/// Signs the device in and keeps the device the server returns; a server without this route
	/// gives ServiceNotFound, so the caller can fall back to the older sign-in.
	/// </summary>
	public class SignInActionHandler : SignInActionHandlerBase, ISignInActionHandler
	{
		private SignInData signInData;

		public void Initialize(SignInData signInData)
		{
			this.signInData = signInData;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			SmartLogger.log(GetType().Name, "Executing sign in");

			var serviceAgent = SmartResolver.GetInstance<ISignInServiceAgent>();
			serviceAgent.Initialize(signInData, callback);
			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void callback(Device device)
		{
			SmartResolver.GetInstance<IApplicationLifecycleManager>().SetDevice(device);
			generateOutcome();
		}

		protected override void ReportError(SmartException smartException)
		{
			if (smartException.code == SmartException.ServiceNotFoundExceptopnCode)
			{
				ReportServiceNotFound();
				return;
			}
			base.ReportError(smartException);
		}
	}
}
