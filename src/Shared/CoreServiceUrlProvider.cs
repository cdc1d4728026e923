/*
 * Builds the full URLs of the server endpoints the app calls, each by appending a fixed path to a
 * base taken from the application lifecycle manager. Protected helpers stack the base in layers:
 * the server address, then /services with an optional version segment (v2 to v5), /security, or
 * maintenance under v4. Each public getter adds one endpoint path to one of those layers. The
 * address is read again on every call, so the next URL built picks up a changed server. Only
 * GetLocalCheckAliveFullUrl ignores the stored address and takes its base from the caller.
 */
using System;

namespace Shared
{
    public class CoreServiceUrlProvider : IServiceUrlProvider
    {
        /// <summary>
        /// Resolved once, in the field initializer when the provider is constructed; every later
        /// URL call reuses this instance.
        /// </summary>
        IApplicationLifecycleManager applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();

        /// <summary>
        /// Root of every URL below. The returned value is used verbatim as a prefix, with no
        /// separator or scheme added, so it has to carry the scheme and port the requests need and
        /// end without a slash.
        /// </summary>
        protected string GetServerURL()
        {
            return applicationLifecycleManager.GetServerIp();
        }

        /// <summary>
        /// Unversioned services root: for base S this gives S/services. It is marked obsolete along
        /// with the v2 and v3 roots below.
        /// </summary>
        [Obsolete("Should use only authenticated V4 services -  Release 3.15")]
        protected string GetFullServerServicesURL()
        {
            return GetServerURL() + "/services";
        }

        [Obsolete("Should use only authenticated V4 services -  Release 3.15")]
        protected string GetFullServerV2ServicesURL()
        {
            return GetServerURL() + "/services/v2";
        }

        [Obsolete("Should use only authenticated V4 services -  Release 3.15")]
        protected string GetFullServerV3ServicesURL()
        {
            return GetServerURL() + "/services/v3";
        }

        /// <summary>
        /// The versioned roots differ only in the trailing segment: for base S this yields
        /// S/services/v4, and the v5 variant yields S/services/v5.
        /// </summary>
        protected string GetFullServerV4ServicesURL()
        {
            return GetServerURL() + "/services/v4";
        }

        protected string GetFullServerV5ServicesURL()
        {
            return GetServerURL() + "/services/v5";
        }

        /// <summary>
        /// Nests maintenance under the v4 root, so for base S the result is
        /// S/services/v4/maintenance, and GetBagsFullUrl becomes
        /// S/services/v4/maintenance/find/packs.
        /// </summary>
        protected string GetFullServerV4MaintenanceURL()
        {
            return GetFullServerV4ServicesURL() + "/maintenance";
        }

        [Obsolete("Should use only authenticated V4 services -  Release 3.15")]
        protected string GetFullServerMaintenanceURL()
        {
            return GetFullServerServicesURL() + "/maintenance";
        }

        /// <summary>
        /// Security endpoints sit beside /services, not under it: S/security here, and
        /// S/security/v4 in the next method.
        /// </summary>
        protected string GetFullServerSecurityURL()
        {
            return GetServerURL() + "/security";
        }

        protected string GetFullServerV4SecurityURL()
        {
            return GetServerURL() + "/security/v4";
        }

        #region Servers independents

        /// <summary>
        /// Path order here is mobile/configuration, while the obsolete V4 getter below uses
        /// configuration/mobile on the same v4 root, so the two resolve to different URLs.
        /// </summary>
        public string GetMobileConfiguration()
        {
            return GetFullServerV4ServicesURL() + "/mobile/configuration";
        }

        [Obsolete("[3.16.0] New server should use GetMobileConfiguration")]
        public string GetMobileConfigurationV4()
        {
            return GetFullServerV4ServicesURL() + "/configuration/mobile";
        }

        /// <summary>
        /// Uses the unversioned root, giving S/services/configbycategory.
        /// </summary>
        [Obsolete("[3.11.0] New server should use GetMobileConfiguration")]
        public string GetMobileConfigurationV1Url()
        {
            return GetFullServerServicesURL() + "/configbycategory";
        }

        public string GetCustomerSignInFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/customer/signin";
        }

        /// <summary>
        /// Same sign-in path as GetCustomerSignInFullUrl but on the v3 root, giving
        /// S/services/v3/customer/signin.
        /// </summary>
        [Obsolete("[3.13.0] New server should use GetCustomerSignInFullUrl V4")]
        public string GetOldCustomerSignInFullUrl()
        {
            return GetFullServerV3ServicesURL() + "/customer/signin";
        }

        public string GetScanCustomerFullURL()
        {
            return GetFullServerV4ServicesURL() + "/validate/customer";
        }

        /// <summary>
        /// The order id goes in as a query string in plain decimal, so id 42 gives
        /// S/services/v4/order/rate?orderId=42.
        /// </summary>
        public string GetShoppingExperienceRatingFullURL(long orderId)
        {
            return GetFullServerV4ServicesURL() + "/order/rate?orderId=" + orderId;
        }

        public string GetHistoricalPaidTransactionsv4FullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/historical/paid";
        }

        /// <summary>
        /// Invoice file and invoice image differ only in the path segment, invoice versus
        /// invoiceImg; both carry the order id as the orderId query parameter.
        /// </summary>
        public string GetInvoiceFileFullURL(long orderId)
        {
            return GetFullServerV4ServicesURL() +
                $"/invoice?orderId={orderId}";
        }
        
        public string GetInvoiceImageFullURL(long orderId)
        {
            return GetFullServerV4ServicesURL() +
                $"/invoiceImg?orderId={orderId}";
        }

        #endregion

        #region Signed not required Services

        public string GetApproveEulaFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/eula/approve";
        }

        /// <summary>
        /// Targets the unversioned root, S/services/eula/approve, whereas the getter above uses the
        /// v4 root.
        /// </summary>
        [Obsolete("New server should use GetApproveEulaFullUrl V4 - Release 3.12")]
        public string GetApproveEulaV3FullUrl()
        {
            return GetFullServerServicesURL() + "/eula/approve";
        }

        /// <summary>
        /// Login goes to the unversioned security root, S/security/login, not to the v4 security
        /// root.
        /// </summary>
        public string GetSecurityLoginFullUrl()
        {
            return GetFullServerSecurityURL() + "/login";
        }

        #endregion
        
        #region Signed required Services

        public string GetOrderLookupFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/lookup";
        }

        /// <summary>
        /// Same lookup path as the getter above, but on the unversioned root:
        /// S/services/order/lookup.
        /// </summary>
        [Obsolete("New server should use GetOrderLookupFullUrl V4 -  Release 3.14.0")]
        public string GetOrderLookupV1FullUrl()
        {
            return GetFullServerServicesURL() + "/order/lookup";
        }

        public string GetDataPatternRecognizeFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/datapattern/recgonize";
        }

        public string GetScanCartFullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/scan/cart";
        }

        public string GetAddItemToOrderFullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/scan/item";
        }

        public string GetDeleteItemsFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/delete/item";
        }

        public string GetSyncOrderFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/sync";
        }

        public string GetOrderValidateEndpoint()
        {
            return GetFullServerV4ServicesURL() + "/mobile/order/validate";
        }

        public string GetBagsFullUrl()
        {
            return GetFullServerV4MaintenanceURL() + "/find/packs";
        }

        /// <summary>
        /// Unlike the other getters, this path ends in a trailing slash:
        /// S/services/v4/mobile/releaseorder/.
        /// </summary>
        public string GetReleaseOrderFullURL()
        {
            return GetFullServerV4ServicesURL() + "/mobile/releaseorder/";
        }

        public string GetOrderScanFullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/scan";
        }

        /// <summary>
        /// Uses the v2 root, giving S/services/v2/order/recovery.
        /// </summary>
        [Obsolete("[3.14.0] Should use OrderScan v4 service - GetOrderScanFullURL")]
        public string GetOrderRecoveryFullURL()
        {
            return GetFullServerV2ServicesURL() + "/order/recovery";
        }

        public string GetLinkedItemBarcodesUrl()
        {
            return GetFullServerV4ServicesURL() + "/item/getlinkedbarcodes";
        }

        public string GetOwnedPackagesUrl()
        {
            return GetFullServerV4ServicesURL() + "/packages/own";
        }

        public string GetCalculateWeightFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/calculateweight";
        }

        public string GetDepartmentsSearchResult()
        {
            return GetFullServerV4ServicesURL() + "/department/search";
        }

        public string GetAddDepartmentToOrderFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/scan/departmentitem";
        }

        public string GetDeleteDepartmentToOrderFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/delete/departmentitem";
        }

        public string GetPriceOverrideFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/item/override/saleprice";
        }

        public string GetBasketCalculationEndPoint()
        {
            return GetFullServerV4ServicesURL() + "/basketcalculation";
        }

        public string GetPostOrderToCashierEndPoint()
        {
            return GetFullServerV4ServicesURL() + "/order/post";
        }
       
        /// <summary>
        /// These two payment-token getters carry no obsolete marker and target the unversioned and
        /// v2 roots: S/services/mobile/paymentSecureToken and
        /// S/services/v2/mobile/paymentSecureToken.
        /// </summary>
        public string GetMobilePaymentSecureTokenUrl()
        {
            return GetFullServerServicesURL() + "/mobile/paymentSecureToken";
        }

        public string GetMobilePaymentSecureTokenUrlV2()
        {
            return GetFullServerV2ServicesURL() + "/mobile/paymentSecureToken";
        }

        public string GetUserPayment3DSecureTokenFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/mobile/userSecureToken";
        }

        /// <summary>
        /// Token save and delete live under the v4 maintenance root, for example
        /// S/services/v4/maintenance/shoppers/token/save.
        /// </summary>
        public string GetSaveShopperPaymentTokenFullUrl()
        {
            return GetFullServerV4MaintenanceURL() + "/shoppers/token/save";
        }

        public string GetDeleteShopperPaymentTokenFullUrl()
        {
            return GetFullServerV4MaintenanceURL() + "/shoppers/token/delete";
        }

        public string GetPayOrderFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/pay";
        }

        public string GetPayWithDigitalWalletUrl()
        {
            return GetFullServerV4ServicesURL() + "/payment/pay";
        }

        public string GetDigitalInvoiceUrl()
        {
            return GetFullServerV4ServicesURL() + "/lasa/invoice";
        }

        /// <summary>
        /// Spells out maintenance by hand on the v4 root, which gives the same prefix as
        /// GetFullServerV4MaintenanceURL: S/services/v4/maintenance/update/order/paystatus.
        /// </summary>
        public string GetOTHPayStatusUrl()
        {
            return GetFullServerV4ServicesURL() + "/maintenance/update/order/paystatus";
        }

        public string GetLoadTicketServiceUrl()
        {
            return GetFullServerV4ServicesURL() + "/ticket/load";
        }

        #region Admin Signed

        /// <summary>
        /// Admin login is the one endpoint on the v5 root: S/services/v5/admin/auth.
        /// </summary>
        public string GetAdminLoginFullURL()
        {
            return GetFullServerV5ServicesURL() + "/admin/auth";
        }

        /// <summary>
        /// The uuid is concatenated as a path segment as given, so uuid u gives
        /// S/services/v4/admin/auth/u. The v2 variant below differs only in its root.
        /// </summary>
        [Obsolete("[3.16.0] New server should use GetAdminLoginFullUrl V4")]
        public string GetAdminAuthFullURL(string uuid)
        {
            return GetFullServerV4ServicesURL() + "/admin/auth/" + uuid;
        }

        [Obsolete("[3.15.0] New server should use GetAdminAuthFullURL V4")]
        public string GetAdminV2AuthFullURL(string uuid)
        {
            return GetFullServerV2ServicesURL() + "/admin/auth/" + uuid;
        }

        public string GetStoresForUserFullURL()
        {
            return GetFullServerV4ServicesURL() + "/store/activity/user";
        }

        [Obsolete("New server should use GetStoresForUserFullURL V2 -  Release 3.15.0")]
        public string GetStoresForUserV2FullURL()
        {
            return GetFullServerV2ServicesURL() + "/store/activity/user";
        }

        public string GetOrderHeaderFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/header";
        }

        /// <summary>
        /// Password change sits under v4 maintenance:
        /// S/services/v4/maintenance/users/password/save.
        /// </summary>
        public string GetChangePasswordFullURL()
        {
            return GetFullServerV4MaintenanceURL() + "/users/password/save";
        }

        public string GetHijackOrderFullURL()
        {
            return GetFullServerV4ServicesURL() + "/admin/hijack";
        }

        public string GetAddItemToOrderFullURLAdmin()
        {
            return GetFullServerV4ServicesURL() + "/order/scan/item/admin";
        }

        public string GetOverrideValidationFullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/overrideValidation";
        }

        public string GetApproveInterventionFullURL()
        {
            return GetFullServerV4ServicesURL() + "/administration/intervention/approve";
        }

        public string GetRemoveCartFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/cart/remove";
        }

        public string GetBoxListByStoreFullURL()
        {
            return GetFullServerV4ServicesURL() + "/box/getbystoreid";
        }

        public string GetRebootWaveFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/box/reboot";
        }

        public string GetImageFromBoxFullURL()
        {
            return GetFullServerV4ServicesURL() + "/box/getimage";
        }

        public string GetResetBoxFullURL()
        {
            return GetFullServerV4ServicesURL() + "/box/reset";
        }

        public string GetAllStoresFullURL()
        {
            return GetFullServerV4ServicesURL() + "/stores"; 
        }
        
        public string GetHistoricalWeightSignaturesFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/samplerhistory";
        }
        
        public string GetItemForSampleFullURL()
        {
            return GetFullServerV4ServicesURL() + "/itemforsamples"; 
        }
        
        public string GetAddWeightSignatureFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/sample/item"; 
        }
        
        public string GetItemWeightSignatureFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/weightsignatures"; 
        }
       
        public string GetDeleteItemWeightSignaturesFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/sample/item/delete"; 
        }

        public string GetCartFullURL()
        {
            return GetFullServerV4ServicesURL() + "/cart/find";
        }

        public string GetWeightFromBoxFullURL()
        {
            return GetFullServerV4ServicesURL() + "/box/getweight";
        }
        
        /// <summary>
        /// Also spells out maintenance on the v4 root rather than using the maintenance helper; the
        /// result is S/services/v4/maintenance/carts/save.
        /// </summary>
        public string GetSaveCartFullURL()
        {
            return GetFullServerV4ServicesURL() + "/maintenance/carts/save"; 
        }

        public string GetHeartBitFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/heartbeat";
        }

        public string GetWallsByStoreFullURL()
        {
            return GetFullServerV4ServicesURL() + "/wall/bystore";
        }

        public string GetRegisterCradleFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/cradle/register";
        }

        /// <summary>
        /// Built the same way on the v4 root: S/services/v4/maintenance/version/search.
        /// </summary>
        public string GetVersionFullURL()
        {
            return GetFullServerV4ServicesURL() + "/maintenance/version/search";
        }

        /// <summary>
        /// Ignores the configured server: for a given baseUrl B the result is
        /// B/maintenance/checkalive, with no /services segment.
        /// </summary>
        public string GetLocalCheckAliveFullUrl(string baseUrl)
        {
            return baseUrl + "/maintenance/checkalive";
        }

        public string GetOrderUnlockFullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/unlock";
        }

        public string GetRegisterMemberFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/member/register";
        }
        #endregion

        #endregion

        #region Regional server services

        /// <summary>
        /// Key endpoint on the v4 security root, giving S/security/v4/keys/private.
        /// </summary>
        public string GetMetroKeyFullUrl()
        {
            return this.GetFullServerV4SecurityURL() + "/keys/private";
        }

        /// <summary>
        /// Same query form as the plain invoice getters, with a metro segment inserted, so order 7
        /// gives S/services/v4/metro/invoice?orderId=7.
        /// </summary>
        public string GetMetroInvoiceFileFullUrl(long orderId)
        {
            return GetFullServerV4ServicesURL() +
                   $"/metro/invoice?orderId={orderId}";
        }
        
        public string GetMetroInvoiceImageFullUrl(long orderId)
        {
            return GetFullServerV4ServicesURL() +
                   $"/metro/invoiceImg?orderId={orderId}";
        }

        /// <summary>
        /// The interpolated string has no placeholders, so the result is fixed:
        /// S/services/v4/metro-cz/imageurl.
        /// </summary>
        public string GetMetroCzItemImageFullUrl()
        {
            return GetFullServerV4ServicesURL() +
                   $"/metro-cz/imageurl";
        }

        #endregion

        /// <summary>
        /// Plain v4 order validation path, distinct from GetOrderValidateEndpoint, which adds a
        /// mobile segment.
        /// </summary>
        public string GetSdkValidateFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/validate";
        }
    }
}
