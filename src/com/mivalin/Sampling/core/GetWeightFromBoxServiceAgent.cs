using System;
using System.Globalization;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;
using Shared;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// Reads the weight a box (wave) measures; the service answers with the weight as text.
	/// </summary>
	public class GetWeightFromBoxServiceAgent : ServiceAgentBase<string>, IGetWeightFromBoxServiceAgent
	{
		private string barcode;
		private string url;
		private Action<double> successCallback;

		public void Initialize(string barcode, Action<double> successCallback)
		{
			this.barcode = barcode;
			this.successCallback = successCallback;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetWeightFromBoxFullURL();
		}

		public async Task Execute()
		{
			await GeneralAsyncLoad(new HttpClientParameters(url, barcode), callback);
		}

		private void callback(string weight)
		{
			// "." is the decimal separator whatever the device locale.
			successCallback?.Invoke(double.Parse(weight, CultureInfo.InvariantCulture));
		}
	}
}
