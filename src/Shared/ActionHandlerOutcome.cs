/*
 * Enumerates the results an action handler can report: IActionHandlerBase.ExecuteAsync returns one
 * of these, and several handlers take an Action of this type as a warning callback.
 * ManualBarcodeView treats any outcome other than Success from the departments request as a
 * failure.
 */
namespace Shared
{
	/// <summary>
	/// Members have no explicit values, so their integers follow declaration order from Failed as
	/// 0; inserting or reordering members renumbers every later one.
	/// </summary>
	public enum ActionHandlerOutcome
	{
		Failed, Success, Offline, Warning, DoubleOffline, Canceled, InProcess, Unauthorized, 
		ServiceNotFound, ServiceNotAcceptable, GetStoreActivitySingleStore, GetStoreActivityMultiStore,
        GetOrderListOk, ItemsErrors, ItemOverweight, OrderValidateSuccess, OrderValidateCompletedWithWarnings, OrderNotYetValidated,
        AdminNotExist, AdminSignInComplete, AdminServiceInactive, AdminHasExprired, AdminDisabled, AdminNotAuthorized,
        PasswordChanged, PasswordNotChanged, OrderRecoveryComplete, OrderLookupComplete, OrderLookupNoOrder,
        allInterventionsApproved, interventionApproved, GetInterventionEmpty, GetInterventionFull,
        OrderPostSuccesfully, OrderPushedSuccesfully, OverrideReasonRequired, InvoiceNotFound,
        DigitalWalletDone, CartScannedSuccessfully, CartNotScannedSuccessfully, CartAlreadyScanned,
        ScanError, UnapprovedInterventions, OrderAlreadyPushed, HijackFailed, DeliBarcodeException, LinkedItemWarning,
        itemNotFound, IncompitbleEulaVersion, VersionOutOfDate, CradleNotRegistered, MemberNotRegistered,
        DataPatternCart, DataPatternOrder, DataPatternItem, DataPatternWave,
        ScaleUnreachable, SmartBoxNotFound
    }
}
