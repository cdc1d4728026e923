namespace Shared
{
    public class AdminGoBackSmartException : SmartException
    {
        /// <summary>
        /// Approve level: the user confirms before leaving.
        /// </summary>
        public AdminGoBackSmartException() : base(30006, ExceptionLevel.Approve) { }
    }
}
