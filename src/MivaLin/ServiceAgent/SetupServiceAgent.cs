/*
 * Maps each service agent interface to an implementation in SmartResolver. Register first installs
 * one CoreServiceUrlProvider instance, which every agent shown here looks up in its Initialize to
 * find its endpoint. It then adds a factory for each agent interface and finally calls
 * RegisterExtension, so a subclass can add registrations after the defaults. Register must
 * therefore run before any agent is initialized. RegisterMock is a separate empty hook that
 * Register never calls.
 */
using Shared;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class SetupServiceAgent : ISetupServiceAgent
    {
        /// <summary>
        /// Each factory lambda returns a new instance whenever it is invoked. Agents keep
        /// per-request state (ids, request data, callbacks) in fields set by Initialize, so one
        /// shared instance would let a second Initialize overwrite the first caller's state before
        /// its Execute ran.
        /// </summary>
        public void Register()
        {
            // Registered as one instance, unlike the agents below. Every Initialize resolves it,
            // so it has to be in place before any agent is resolved and initialized.
            SmartResolver.RegisterSingleton<IServiceUrlProvider>(new CoreServiceUrlProvider());

            // The change-password agent hands its caller only the succeeded flag of the response.
            SmartResolver.RegisterType<IChangePasswordServiceAgent>(() =>
            {
                return new ChangePasswordServiceAgent();
            });

            // This agent returns the digital-wallet deep link wrapped in an
            // ExternalCheckoutDeepLink.
            SmartResolver.RegisterType<IDigitalWalletServiceAgent>(() =>
            {
                return new DigitalWalletServiceAgent();
            });

            // The invoice submission agent reports true from its success callback and never passes
            // false.
            SmartResolver.RegisterType<ISubmitDigitalInvoiceServiceAgent>(() =>
            {
                return new SubmitDigitalInvoiceServiceAgent();
            });

            // The scanned-item agent picks the admin or regular URL at Initialize time and turns
            // non-empty linked-item warnings into LinkedItemSmartWarning.
            SmartResolver.RegisterType<IAddScannedItemServiceAgent>(() =>
            {
                return new AddScannedItemServiceAgent();
            });

            // The price override agent sends only the scanned barcode of the item, together with
            // the new price.
            SmartResolver.RegisterType<IPriceOverrideServiceAgent>(() =>
            {
                return new PriceOverrideServiceAgent();
            });

            // The multi-item removal agent converts barcode parameters into request entries when
            // it is initialized.
            SmartResolver.RegisterType<IRemoveMultipleItemsServiceAgent>(() =>
            {
                return new RemoveMultipleItemsServiceAgent();
            });

            // The department item agent accepts an optional smart barcode, whose data may be null
            // in the request.
            SmartResolver.RegisterType<IAddDepartmentItemServiceAgent>(() =>
            {
                return new AddDepartmentItemServiceAgent();
            });

            SmartResolver.RegisterType<IDeleteDepartmentItemServiceAgent>(() =>
            {
                return new DeleteDepartmentItemServiceAgent();
            });

            SmartResolver.RegisterType<IGetDepartmentsServiceAgent>(() =>
            {
                return new GetDepartmentsServiceAgent();
            });

            SmartResolver.RegisterType<IApproveInterventionServiceAgent>(() =>
            {
                return new ApproveInterventionServiceAgent();
            });

            // The lookup interface and its V1 counterpart are registered side by side, each with
            // its own class. A caller selects the variant by which interface it resolves.
            SmartResolver.RegisterType<IOrderLookupServiceAgent>(() =>
            {
                return new OrderLookupServiceAgent();
            });

            SmartResolver.RegisterType<IOrderLookupV1ServiceAgent>(() =>
            {
                return new OrderLookupV1ServiceAgent();
            });

            SmartResolver.RegisterType<IScanCartServiceAgent>(() =>
            {
                return new ScanCartServiceAgent();
            });

            SmartResolver.RegisterType<IReleaseOrderServiceAgent>(() =>
            {
                return new ReleaseOrderServiceAgent();
            });

            SmartResolver.RegisterType<IOrderValidateServiceAgent>(() =>
            {
                return new OrderValidateServiceAgent();
            });

            SmartResolver.RegisterType<IOrderListServiceAgent>(() =>
            {
                return new OrderListServiceAgent();
            });

            SmartResolver.RegisterType<IGetStoreActivetiesServiceAgent>(() =>
            {
                return new GetStoreActivetiesServiceAgent();
            });

            SmartResolver.RegisterType<IOrderSyncServiceAgent>(() =>
            {
                return new OrderSyncServiceAgent();
            });

            // This is the only registration that closes a generic agent type, over the item weight
            // signature response and header contract types.
            SmartResolver.RegisterType<IItemWeightSignatureServiceAgent>(() =>
            {
                return new ItemWeightSignatureServiceAgent<ItemWeightSignatureResponse, ItemWeightSignatureHeaderContract>();
            });

            SmartResolver.RegisterType<ISelectedWeightSignatureServiceAgent>(() =>
            {
                return new SelectedWeightSignatureServiceAgent();
            });

            SmartResolver.RegisterType<IRemoveWeightSignaturesServiceAgent>(() =>
            {
                return new RemoveWeightSignaturesServiceAgent();
            });

            SmartResolver.RegisterType<IAddWeightSignatureServiceAgent>(() =>
            {
                return new AddWeightSignatureServiceAgent();
            });

            SmartResolver.RegisterType<IGetCartServiceAgent>(() =>
            {
                return new GetCartServiceAgent();
            });

            SmartResolver.RegisterType<IHijackOrderServiceAgent>(() =>
            {
                return new HijackOrderServiceAgent();
            });

            SmartResolver.RegisterType<IGetBagsServiceAgent>(() =>
            {
                return new GetBagsServiceAgent();
            });

            SmartResolver.RegisterType<IAdminLoginServiceAgent>(() =>
            {
                return new AdminLoginServiceAgent();
            });

            SmartResolver.RegisterType<IBecomeAdminServiceAgent>(() =>
            {
                return new BecomeAdminServiceAgent();
            });

            SmartResolver.RegisterType<IValidationOverrideOrderServiceAgent>(() =>
            {
                return new ValidationOverrideServiceAgent();
            });

            SmartResolver.RegisterType<IShoppingExperienceServiceAgent>(() =>
            {
                return new ShoppingExperienceServiceAgent();
            });

            SmartResolver.RegisterType<IGetOperatorBoxListServiceAgent>(() =>
            {
                return new GetOperatorBoxListServiceAgent();
            });

            SmartResolver.RegisterType<IGetLiveWeightServiceAgent>(() =>
            {
                return new GetLiveWeightServiceAgent();
            });

            SmartResolver.RegisterType<IRebootWaverServiceAgent>(() =>
            {
                return new RebootWaverServiceAgent();
            });

            SmartResolver.RegisterType<IResetScaleServiceAgent>(() =>
            {
                return new ResetScaleServiceAgent();
            });

            SmartResolver.RegisterType<IGetLiveImageServiceAgent>(() =>
            {
                return new GetLiveImageServiceAgent();
            });

            SmartResolver.RegisterType<IRecognizeDataPatternServiceAgent>(() =>
            {
                return new RecognizeDataPatternServiceAgent();
            });

            // Both configuration interfaces and the mobile one below each resolve to a distinct
            // class, so adding one does not replace another.
            SmartResolver.RegisterType<IAppConfigurationServiceAgent>(() =>
            {
                return new AppConfigurationServiceAgent();
            });

            SmartResolver.RegisterType<IAppConfigurationV1ServiceAgent>(() =>
            {
                return new AppConfigurationV1ServiceAgent();
            });

            SmartResolver.RegisterType<IMobileConfigurationServiceAgent>(() =>
            {
                return new MobileConfigurationServiceAgent();
            });

            SmartResolver.RegisterType<IGetLinkedItemServiceAgent>(() =>
            {
                return new GetLinkedItemServiceAgent();
            });

            // The sign-in and V3 sign-in registrations coexist. Removing either breaks only
            // callers of that interface.
            SmartResolver.RegisterType<ISignInServiceAgent>(() =>
            {
                return new SignInServiceAgent();
            });

            SmartResolver.RegisterType<ISignInV3ServiceAgent>(() =>
            {
                return new SignInV3ServiceAgent();
            });

            SmartResolver.RegisterType<IApproveEulaServiceAgent>(() =>
            {
                return new ApproveEulaServiceAgent();
            });

            SmartResolver.RegisterType<IRefreshTokenServiceAgent>(() =>
            {
                return new RefreshTokenServiceAgent();
            });

            SmartResolver.RegisterType<IGetAllStoresServiceAgent>(() =>
            {
                return new GetAllStoresServiceAgent();
            });

            SmartResolver.RegisterType<IRemoveCartServiceAgent>(() =>
            {
                return new RemoveCartServiceAgent();
            });

            SmartResolver.RegisterType<IGetOwnedPackagesServiceAgent>(() =>
            {
                return new GetOwnedPackagesServiceAgent();
            });

            // The weight calculation agent passes the raw OrderResponse to its callback without
            // converting it.
            SmartResolver.RegisterType<ICalculateWeightServiceAgent>(() =>
            {
                return new CalculateWeightServiceAgent();
            });

            SmartResolver.RegisterType<IGetVersionServiceAgent>(() =>
            {
                return new GetVersionServiceAgent();
            });

            SmartResolver.RegisterType<IValidateCustomerServiceAgent>(() =>
            {
                return new ValidateCustomerServiceAgent();
            });

            // The history agent requires a non-null callback, because it invokes it without a null
            // check.
            SmartResolver.RegisterType<IGetHistoryServiceAgent>(() =>
            {
                return new GetHistoryServiceAgent();
            });

            SmartResolver.RegisterType<IGetInvoiceFileServiceAgent>(() =>
            {
                return new GetInvoiceFileServiceAgent();
            });

            SmartResolver.RegisterType<IGetInvoiceImageServiceAgent>(()=>
            {
                return new GetInvoiceImageServiceAgent();
            });

            SmartResolver.RegisterType<IGetExternalInvoiceFileServiceAgent>(() =>
            {
                return new GetExternalInvoiceFileServiceAgent();
            });

            SmartResolver.RegisterType<IGetExternalInvoiceImageServiceAgent>(() =>
            {
                return new GetExternalInvoiceImageServiceAgent();
            });

            SmartResolver.RegisterType<IOrderScanServiceAgent>(() =>
            {
                return new OrderScanServiceAgent();
            });

            SmartResolver.RegisterType<IOrderRecoveryServiceAgent>(() =>
            {
                return new OrderRecoveryServiceAgent();
            });

            SmartResolver.RegisterType<ISdkOrderValidateServiceAgnet>(() =>
            {
                return new SdkOrderValidateServiceAgnet();
            });

            SmartResolver.RegisterType<IOrderUnlockServiceAgent>(() =>
            {
                return new OrderUnlockServiceAgent();
            });

            // Fully qualified because this interface and class are referenced in the
            // com.mivaLin.ServiceAgent namespace rather than MivaLin.ServiceAgent.
            SmartResolver.RegisterType<com.mivaLin.ServiceAgent.ISendOTHPaymentServiceAgent>(() =>
            {
                return new com.mivaLin.ServiceAgent.SendOTHPaymentServiceAgent();
            });

            // Runs after every default registration. An override here sees the defaults already in
            // place, and the base implementation adds nothing.
            RegisterExtension();
        }

        /// <summary>
        /// Empty, and not invoked by Register, so overriding it alone changes nothing that Register
        /// installs.
        /// </summary>
        public virtual void RegisterMock()
        {

        }

        /// <summary>
        /// Extension point for subclasses. It is empty here, so by default only the registrations
        /// above exist.
        /// </summary>
        protected virtual void RegisterExtension()
        {

        }
    }
}
