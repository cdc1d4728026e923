/*
 * Maps each action handler interface to a factory for its concrete class, and registers two model
 * instances, all in one Register call. A caller resolves an interface, passes its inputs through
 * the handler's initialize method and awaits ExecuteAsync, which returns an ActionHandlerOutcome.
 * The handlers reach their service agents and models through the same resolver.
 */
namespace Shared
{
    /// <summary>
    /// Wires every action handler interface the views and view models resolve to its concrete type.
    /// </summary>
    public class SetupActionHandler : ISetupActionHandler
    {
        /// <summary>
        /// Register must run before any of these interfaces is resolved, because the resolves build
        /// from these factories. The handlers' own dependencies, such as their service agents, are
        /// not registered in this method.
        /// </summary>
        public void Register()
        {
            // Each factory builds a new handler per resolve, so state set in Initialize is never
            // shared between callers.
            SmartResolver.RegisterType<IAddDepartmentItemActionHandler>(() => { return new AddDepartmentItemActionHandler(); });
            SmartResolver.RegisterType<IAddKnownItemActionHandler>(() => { return new AddKnownItemActionHandler(); });
            SmartResolver.RegisterType<IAddScannedItemActionHandler>(() => { return new AddScannedItemActionHandler(); });
            SmartResolver.RegisterType<IAdminLoginActionHandler>(() => { return new AdminLoginActionHandler(); });
            // AppConfigurationActionHandler is marked obsolete in favour of
            // MobileConfigurationActionHandler but stays resolvable. On success it clears the
            // supported cart types before it stores the configuration.
            SmartResolver.RegisterType<IAppConfigurationActionHandler>(() => { return new AppConfigurationActionHandler(); });
            // The V1 handler sits beside the v4 one, so a caller whose v4 attempt ends in
            // ServiceNotFound or ServiceNotAcceptable can fall back to the older route.
            SmartResolver.RegisterType<IAppConfigurationV1ActionHandler>(() => { return new AppConfigurationV1ActionHandler(); });
            // ApproveEulaActionHandler sets Success only when the service hands back a non-null
            // shopper.
            SmartResolver.RegisterType<IApproveEulaActionHandler>(() => { return new ApproveEulaActionHandler(); });
            SmartResolver.RegisterType<IApproveInterventionActionHandler>(() => { return new ApproveInterventionActionHandler(); });
            SmartResolver.RegisterType<IBecomeAdminActionHandler>(() => { return new BecomeAdminActionHandler(); });
            SmartResolver.RegisterType<ICalculateWeightActionHandler>(() => { return new CalculateWeightActionHandler(); });
            SmartResolver.RegisterType<IChangePasswordActionHandler>(() => { return new ChangePasswordActionHandler(); });
            SmartResolver.RegisterType<IDeleteDepartmentItemActionHandler>(() => { return new DeleteDepartmentItemActionHandler(); });
            // This interface and its class have no ActionHandler suffix. Callers resolve
            // IDeleteScannedItem under exactly that name.
            SmartResolver.RegisterType<IDeleteScannedItem>(() => { return new DeleteScannedItem(); });
            // GetAllStoresActionHandler passes the store list to the caller's callback and then
            // sets Success.
            SmartResolver.RegisterType<IGetAllStoresActionHandler>(() => { return new GetAllStoresActionHandler(); });
            SmartResolver.RegisterType<IGetBagsActionHandler>(() => { return new GetBagsActionHandler(); });
            SmartResolver.RegisterType<IGetDepartmentsActionHandler>(() => { return new GetDepartmentsActionHandler(); });
            // The external invoice handlers differ from the plain ones only in createServiceAgent,
            // which resolves the external file or image service agent. Each of those agents builds
            // its URL in getUrl from the order id.
            SmartResolver.RegisterType<IGetExternalInvoiceFileActionHandler>(() => { return new GetExternalInvoiceFileActionHandler(); });
            SmartResolver.RegisterType<IGetExternalInvoiceImageActionHandler>(() => { return new GetExternalInvoiceImageActionHandler(); });
            SmartResolver.RegisterType<IGetHistoryActionHandler>(() => { return new GetHistoryActionHandler(); });
            SmartResolver.RegisterType<IGetInvoiceFileActionHandler>(() => { return new GetInvoiceFileActionHandler(); });
            SmartResolver.RegisterType<IGetInvoiceImageActionHandler>(() => { return new GetInvoiceImageActionHandler(); });
            // GetLinkedItemBarcodesActionHandler still reports Success when no
            // ILinkedItemBarcodesModelInspector resolves. In that case the fetched map is not
            // stored.
            SmartResolver.RegisterType<IGetLinkedItemBarcodesActionHandler>(() => { return new GetLinkedItemBarcodesActionHandler(); });
            SmartResolver.RegisterType<IGetLiveImageActionHandler>(() => { return new GetLiveImageActionHandler(); });
            SmartResolver.RegisterType<IGetLiveWeightActionHandler>(() => { return new GetLiveWeightActionHandler(); });
            SmartResolver.RegisterType<IGetOperatorBoxListActionHandler>(() => { return new GetOperatorBoxListActionHandler(); });
            // GetOwnedPackagesActionHandler overrides ReportError to hand each error to its error
            // callback instead of the base report. It stores the packages as the transaction's
            // known scanned items.
            SmartResolver.RegisterType<IGetOwnedPackagesActionHandler>(() => { return new GetOwnedPackagesActionHandler(); });
            SmartResolver.RegisterType<IGetStoreActivetiesActionHandler>(() => { return new GetStoreActivetiesActionHandler(); });
            // HijackOrderActionHandler still takes the order when a warning carries it. It maps a
            // pushed-order error to OrderAlreadyPushed and any other error to HijackFailed.
            SmartResolver.RegisterType<IHijackOrderActionHandler>(() => { return new HijackOrderActionHandler(); });
            SmartResolver.RegisterType<IMobileConfigurationActionHandler>(() => { return new MobileConfigurationActionHandler(); });
            SmartResolver.RegisterType<IOrderListActionHandler>(() => { return new OrderListActionHandler(); });
            SmartResolver.RegisterType<IOrderLookupActionHandler>(() => { return new OrderLookupActionHandler(); });
            SmartResolver.RegisterType<IOrderLookupV1ActionHandler>(() => { return new OrderLookupV1ActionHandler(); });
            SmartResolver.RegisterType<IOrderRecoveryActionHandler>(() => { return new OrderRecoveryActionHandler(); });
            SmartResolver.RegisterType<IOrderScanActionHandler>(() => { return new OrderScanActionHandler(); });
            SmartResolver.RegisterType<IOrderSyncActionHandler>(() => { return new OrderSyncActionHandler(); });
            SmartResolver.RegisterType<IOrderValidateActionHandler>(() => { return new OrderValidateActionHandler(); });
            SmartResolver.RegisterType<IPriceOverrideActionHandler>(() => { return new PriceOverrideActionHandler(); });
            SmartResolver.RegisterType<IRebootWaverActionHandler>(() => { return new RebootWaverActionHandler(); });
            SmartResolver.RegisterType<IRecognizeDataPatternActionHandler>(() => { return new RecognizeDataPatternActionHandler(); });
            SmartResolver.RegisterType<IRefreshTokenActionHandler>(() => { return new RefreshTokenActionHandler(); });
            SmartResolver.RegisterType<IReleaseOrderActionHandler>(() => { return new ReleaseOrderActionHandler(); });
            // The lower-case h is part of the interface name. Callers resolve
            // IRemoveCartActionhandler, which maps to RemoveCartActionHandler.
            SmartResolver.RegisterType<IRemoveCartActionhandler>(() => { return new RemoveCartActionHandler(); });
            SmartResolver.RegisterType<IRemoveMultipleItemsActionHandler>(() => { return new RemoveMultipleItemsActionHandler(); });
            SmartResolver.RegisterType<IResetScaleActionHandler>(() => { return new ResetScaleActionHandler(); });
            // This interface name starts with a lower-case i, and it has to be resolved under
            // exactly that name.
            SmartResolver.RegisterType<iScanCartActionHandler>(() => { return new ScanCartActionHandler(); });
            SmartResolver.RegisterType<ISdkOrderValidateActionHandler>(() => { return new SdkOrderValidateActionHandler(); });
            SmartResolver.RegisterType<IShoppingExperienceActionHandler>(() => { return new ShoppingExperienceActionHandler(); });
            SmartResolver.RegisterType<ISignInActionHandler>(() => { return new SignInActionHandler(); });
            SmartResolver.RegisterType<ISignInV3ActionHandler>(() => { return new SignInV3ActionHandler(); });
            SmartResolver.RegisterType<IValidateCustomerActionHandler>(() => { return new ValidateCustomerActionHandler(); });
            SmartResolver.RegisterType<IValidationOverrideActionHandler>(() => { return new ValidationOverrideActionHandler(); });

            // The models the handlers write their results to are shared by the views that read them.
            SmartResolver.RegisterSingleton<IOrderValidateModelInspector>(new OrderValidateModelInspector());
            SmartResolver.RegisterSingleton<IOrderRecoveryModelInspector>(new OrderRecoveryModelInspector());
        }
    }
}
