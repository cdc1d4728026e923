namespace Shared
{
    public class OrderRecoverySmartException : SmartException
    {
        /// <summary>
        /// Shown beside the order recovery barcode.
        /// </summary>
        public OrderRecoverySmartException() : base(OrderRecoveryExceptionCode, ExceptionLevel.Info) { }
    }
}
