/*
 * Registers the core singletons with SmartResolver: Initialize keeps the optional external
 * attributes and then runs RegisterEssential. Subclasses supply the configuration flag and may
 * supply default attributes and a sampling setup that adds its own registrations after the core
 * ones. The interfaces registered here include those the admin order view models resolve, such as
 * IAdminOrderModelInspector and ILinkedItemBarcodesModelInspector.
 */
using Xamarin.Android.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using Android.OS;
using MvvmCross.ViewModels;

namespace Shared {
public abstract class CoreEarlySetup : ICoreEarlySetup {

	private UnmutableAttributes extUnmutableAttributes;

	/// <summary>
	/// Each call creates and registers new instances; a null argument means the subclass default
	/// attributes are used.
	/// </summary>
	public void Initialize(UnmutableAttributes extUnmutableAttributes = null) {
		this.extUnmutableAttributes = extUnmutableAttributes;
		RegisterEssential();
	}

	protected virtual void RegisterEssential() {
		// Registered first, through the subclass factory.
		SmartResolver.RegisterSingleton<IConfigurationFlag>(CreateConfigurationFlag());

		// generic
		SmartResolver.RegisterSingleton<IHistoricalOrdersModelInspector>(new HistoricalOrdersModelInspector());
		SmartResolver.RegisterSingleton<ISelectedHistoricalOrderModelInspector>(new SelectedHistoricalOrderModelInspector());
		SmartResolver.RegisterSingleton<IJsonSettings>(new Shared.MivaLin.Json.SmartJsonSettings());
		SmartResolver.RegisterSingleton<IBagsModelInspector>(new BagsModelInspector());
		SmartResolver.RegisterSingleton<IDepartmentsModelInspector>(new DepartmentsModelInspector());
		SmartResolver.RegisterSingleton<IEditModeModelInspector>(new EditModeModelInspector());
		SmartResolver.RegisterSingleton<ILinkedItemBarcodesModelInspector>(new LinkedItemBarcodesModelInspector());
		SmartResolver.RegisterSingleton<IValidationOverrideReasonsListModelInspector>(new ValidationOverrideReasonsListModelInspector());
		SmartResolver.RegisterSingleton<IOperatorBoxListModelInspector>(new OperatorBoxListModelInspector());
		SmartResolver.RegisterSingleton<IOperatorBoxModelInspector>(new OperatorBoxModelInspector());
		SmartResolver.RegisterSingleton<IOrderListModelInspector>(new OrderListModelInspector());
		SmartResolver.RegisterSingleton<ISelectedOrderHeaderModelInspector>(new SelectedOrderHeaderModelInspector());
		SmartResolver.RegisterSingleton<ISelectedStoreActivityModelInspector>(new SelectedStoreActivityModelInspector());
		SmartResolver.RegisterSingleton<IStoreActivityModelInspector>(new StoreActivityModelInspector());
		SmartResolver.RegisterSingleton<ITransactionLifecycleManager>(new TransactionLifecycleManager());
		SmartResolver.RegisterSingleton<IUserLifecycleManager>(new UserLifecycleManager());
		SmartResolver.RegisterSingleton<IServiceErrorModelInspector>(new ServiceErrorModelInspector());
		SmartResolver.RegisterSingleton<IAdminOrderModelInspector>(new AdminOrderModelInspector());
		SmartResolver.RegisterSingleton<IAdminOrderDetailsTabsModelInspector>(new AdminOrderDetailsTabsModelInspector());
		SmartResolver.RegisterSingleton<IInterventionModelInspector>(new InterventionModelInspector());
		SmartResolver.RegisterSingleton<IMultipleCartsModelInspector>(new MultipleCartsModelInspector());
		SmartResolver.RegisterSingleton<ILinkedItemModelInspector>(new LinkedItemModelInspector());
		SmartResolver.RegisterSingleton<IPubSubNavigator>(new PubsubNavigator());

		// External attributes take priority; CreateDefaultUnmutableAttributes is called only when
		// none were passed.
		var applicationLifecycleManager = extUnmutableAttributes ?? CreateDefaultUnmutableAttributes();
		SmartResolver.RegisterSingleton<IApplicationLifecycleManager>(new ApplicationLifecycleManager(applicationLifecycleManager));

		// A null sampling setup, the default, skips the sampling registrations.
		var samplingSetup = CreateSamplingCoreEarlySetup();
		if (samplingSetup != null) {
			samplingSetup.RegisterEssential();
		}
	}

	/// <summary>
	/// Empty hook for subclasses.
	/// </summary>
	protected virtual void RegisterExtention() {
	}

	protected abstract IConfigurationFlag CreateConfigurationFlag();

	protected virtual ISamplingCoreEarlySetup CreateSamplingCoreEarlySetup() {
		return null;
	}

	protected virtual UnmutableAttributes CreateDefaultUnmutableAttributes() {
		return new UnmutableAttributes();
	}
}
}
