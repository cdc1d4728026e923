namespace Shared
{
    public class UserOrderRecoveryConfirmSmartException : SmartException
    {
        /// <summary>
        /// Approve level: the user confirms the order recovery.
        /// </summary>
        public UserOrderRecoveryConfirmSmartException() : base(UserOrderRecoveryConfirmExceptionCode, ExceptionLevel.Approve) { }
    }
}
