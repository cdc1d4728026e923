/*
 * Registers WelviTec's implementations as singletons with SmartResolver: setup contract, service
 * agent and action handler, a server async loader, image URLs resolved by barcode from Google
 * Storage, weighted-item barcode rules and payment option handling.
 */
using Shared;
using Shared.MivaLin.Contracts;
using MivaLin.ServiceAgent;

namespace com.mivalin.ext.WelviTec.core
{
    public class WelviTecBaseSetup
    {
        public void Initialize()
        {
            // Each call binds one interface to one shared instance created here.
            SmartResolver.RegisterSingleton<ISetupContract>(new SetupContract());
            SmartResolver.RegisterSingleton<ISetupServiceAgent>(new SetupServiceAgent());
            SmartResolver.RegisterSingleton<ISetupActionHandler>(new SetupActionHandler());
            SmartResolver.RegisterSingleton<IAsyncLoader>(new ServerAsyncLoader());
            SmartResolver.RegisterSingleton<IImageURLResolver>(new ImageUrlResolverByBarcodeGoogleStorage());
            SmartResolver.RegisterSingleton<IItemBarcoderUtil>(new WelviTecItemBarcoderUtil());
            SmartResolver.RegisterSingleton<IPaymentOptionsManager>(new WelviTecPaymentOptionsManager());
        }
    }
}
