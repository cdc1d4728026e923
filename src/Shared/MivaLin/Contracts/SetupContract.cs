/*
 * Registers the default converter factories with SmartResolver, then calls a hook that subclasses
 * can override.
 */
using Shared.MivaLin.Contracts;
using Shared.MivaLin.Contracts.Converters;

namespace Shared.MivaLin.Contracts
{
	public class SetupContract : ISetupContract
	{
		public void Register()
		{
			// Each lambda builds a new converter when it is invoked.
			SmartResolver.RegisterType<IItemWeightSignatureHeaderConverter>(() => new ItemWeightSignatureHeaderConverter());
			SmartResolver.RegisterType<IItemDataExtenderConverter>(() => new ItemDataExtenderConverter());
			SmartResolver.RegisterType<IShopperDataExtenderConverter>(() => new ShopperDataExtenderConverter());
			SmartResolver.RegisterType<IAppConfigurationConverter>(() => new AppConfigurationConverter());
			SmartResolver.RegisterType<IMobileConfigurationConverter>(() => new MobileConfigurationConverter());
			// Runs after the five defaults, so an override sees them already registered.
			RegisterExtension();
		}

		protected virtual void RegisterExtension()
		{
		}
	}
}
