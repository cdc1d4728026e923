/*
 * Signs a device in. Execute posts a SignInRequest built from the SignInData. successCallback
 * stores the returned token as a Bearer credential on SmartHttpClient, then builds a Device from
 * the contract fields for the callback. Initialize must run first.
 */
using Shared;
using Shared.MivaLin.Contracts.Model;
using System;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent {
   
    public class  SignInServiceAgent : SmartResponseServiceAgentBase<DeviceResponse>, ISignInServiceAgent, IServiceAgentBase
    {
        private SignInData signInData;
        private Action<Device> callback;
        private string url;

        public void Initialize(SignInData signInData, Action<Device> callback) {
            this.signInData = signInData;
            this.callback = callback;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetCustomerSignInFullUrl();
        }

    public async Task Execute() {
            // deviceType is sent as its ToString text. A null signInData throws here, outside
            // GeneralAsyncLoad, so that exception is not mapped.
            SignInRequest request = new SignInRequest(signInData.uuid, signInData.appVersion, signInData.deviceType.ToString());
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, request);
            await this.GeneralAsyncLoad(httpClientParameters, this.successCallback);
        }

        private void successCallback(DeviceResponse response) {
            DeviceContract deviceContract = response.device;
            // A response without a device throws a NullReferenceException here, which
            // GeneralAsyncLoad catches and rethrows as GenralNullReferenceSmartException.
            string token = deviceContract.token;
            // The token is installed before the Device is handed to the callback.
            if (token != null) {
                SmartHttpClient.setAuthentication("Bearer", token);
            }
            Device device = new Device(deviceContract.id, deviceContract.uuid, deviceContract.appVersion, deviceContract.customerId);
            this.callback?.Invoke(device);
        }

    }
}
