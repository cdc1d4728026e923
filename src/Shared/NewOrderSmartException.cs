namespace Shared
{
    public class NewOrderSmartException : SmartException
    {
        /// <summary>
        /// Approve level: the user confirms before a new order is started.
        /// </summary>
        public NewOrderSmartException() : base(NewOrderExceptionCode, ExceptionLevel.Approve) { }
    }
}
