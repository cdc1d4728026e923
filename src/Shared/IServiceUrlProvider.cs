/*
 * Returns the full URL string for each server endpoint the client calls, one getter per endpoint.
 * Most getters take no arguments; the per-order ones take a long orderId, the two admin auth ones
 * a uuid, and GetLocalCheckAliveFullUrl a base URL. Nine members are marked Obsolete with a
 * message naming their replacement; they stay callable, and their uses are flagged as warnings
 * rather than errors.
 */
using System;

namespace Shared
{
    public interface IServiceUrlProvider
    {
        string GetSyncOrderFullUrl();
        string GetAddItemToOrderFullURL();
        string GetAddItemToOrderFullURLAdmin();
        string GetItemForSampleFullURL();
        string GetWeightFromBoxFullURL();
        string GetRebootWaveFullUrl();
        string GetImageFromBoxFullURL();
        string GetResetBoxFullURL();
        string GetCustomerSignInFullUrl();

        /// <summary>
        /// Obsolete in favour of GetCustomerSignInFullUrl declared just above, which also takes no
        /// arguments, so switching needs no new inputs.
        /// </summary>
        [Obsolete("New server should use GetCustomerSignInFullUrl V4 -  Release 3.13.0")]
        string GetOldCustomerSignInFullUrl();
        string GetReleaseOrderFullURL();
        string GetAddWeightSignatureFullUrl();
        string GetCartFullURL();
        string GetScanCartFullURL();
        string GetScanCustomerFullURL();
        string GetOverrideValidationFullURL();
        string GetHijackOrderFullURL();
        string GetAdminLoginFullURL();
        /// <summary>
        /// Obsolete and pointing to GetAdminLoginFullURL; unlike that replacement it needs the
        /// caller's uuid to build the URL.
        /// </summary>
        [Obsolete("[3.16.0] New server should use GetAdminLoginFullURL")]
        string GetAdminAuthFullURL(string uuid);

        /// <summary>
        /// Its named replacement GetAdminAuthFullURL is itself obsolete and leads on to
        /// GetAdminLoginFullURL, so the chain has two steps.
        /// </summary>
        [Obsolete("[3.15.0] New server should use GetAdminAuthFullURL V4")]
        string GetAdminV2AuthFullURL(string uuid);
        string GetStoresForUserFullURL();

        /// <summary>
        /// Obsolete in favour of GetStoresForUserFullURL, declared just above with the same empty
        /// parameter list.
        /// </summary>
        [Obsolete("[3.15.0] New server should use GetStoresForUserFullURL V4")]
        string GetStoresForUserV2FullURL();
        string GetBoxListByStoreFullURL();
        string GetApproveInterventionFullURL();
        /// <summary>
        /// The returned URL depends on orderId here and in the four invoice getters below, so it
        /// has to be fetched again for each order.
        /// </summary>
        string GetShoppingExperienceRatingFullURL(long orderId);
        string GetHistoricalPaidTransactionsv4FullURL();
        string GetInvoiceFileFullURL(long orderId);
        string GetInvoiceImageFullURL(long orderId);
        string GetMetroInvoiceFileFullUrl(long orderId);
        string GetMetroInvoiceImageFullUrl(long orderId);
        string GetUserPayment3DSecureTokenFullUrl();
        string GetSaveShopperPaymentTokenFullUrl();
        string GetDeleteShopperPaymentTokenFullUrl();
        string GetPayOrderFullUrl();
        string GetBasketCalculationEndPoint();
        string GetBagsFullUrl();

        string GetPostOrderToCashierEndPoint();

        /// <summary>
        /// Obsolete in favour of GetOrderLookupFullUrl on the next line.
        /// </summary>
        [Obsolete("New server should use GetOrderLookupFullUrl V4 -  Release 3.14.0")]
        string GetOrderLookupV1FullUrl();
        string GetOrderLookupFullUrl();

        string GetOrderHeaderFullUrl();
        string GetMobileConfiguration();
        /// <summary>
        /// This and the V1 getter below are both obsolete and both name GetMobileConfiguration as
        /// the replacement.
        /// </summary>
        [Obsolete("[3.16.0] New server should use GetMobileConfiguration")]
        string GetMobileConfigurationV4();

        [Obsolete("[3.11.0] New server should use GetMobileConfiguration")]
        string GetMobileConfigurationV1Url();
        string GetOrderValidateEndpoint();
        string GetSdkValidateFullUrl();
        /// <summary>
        /// Obsolete in favour of GetOrderScanFullURL, declared on the next line.
        /// </summary>
        [Obsolete("[3.14.0] Should use OrderScan v4 service - getOrderScanFullURL")]
        string GetOrderRecoveryFullURL();
        string GetOrderScanFullURL();
        string GetChangePasswordFullURL();
        string GetDeleteItemsFullUrl();
        string GetMobilePaymentSecureTokenUrl();
        string GetMobilePaymentSecureTokenUrlV2();
        string GetPayWithDigitalWalletUrl();
        string GetDigitalInvoiceUrl();
        string GetDepartmentsSearchResult();
        string GetAddDepartmentToOrderFullUrl();
        string GetDeleteDepartmentToOrderFullUrl();
        string GetPriceOverrideFullUrl();

        string GetItemWeightSignatureFullUrl();
        string GetDeleteItemWeightSignaturesFullUrl();
        string GetSaveCartFullURL();
        string GetLinkedItemBarcodesUrl();
        string GetHeartBitFullUrl();
        string GetApproveEulaFullUrl();
        /// <summary>
        /// Obsolete in favour of GetApproveEulaFullUrl, declared just above.
        /// </summary>
        [Obsolete("New server should use GetApproveEulaFullUrl V4 - Release 3.12")]
        string GetApproveEulaV3FullUrl();
        string GetOrderUnlockFullURL();
        string GetRegisterMemberFullUrl();
        string GetAllStoresFullURL();
        string GetWallsByStoreFullURL();
        string GetRegisterCradleFullUrl();
        string GetMetroCzItemImageFullUrl();
        /// <summary>
        /// The only getter given a base URL by the caller; the address it returns is derived from
        /// that argument instead of coming from the provider alone.
        /// </summary>
        string GetLocalCheckAliveFullUrl(string baseUrl);
        string GetOwnedPackagesUrl();
        string GetHistoricalWeightSignaturesFullUrl();
        string GetRemoveCartFullUrl();
        string GetCalculateWeightFullUrl();
        string GetVersionFullURL();
        string GetOTHPayStatusUrl();
        string GetSecurityLoginFullUrl();
        string GetMetroKeyFullUrl();
        string GetDataPatternRecognizeFullUrl();
        string GetLoadTicketServiceUrl();

    }
}
