namespace Shared
{
    public class AdminItemNotFoundSmartException : SmartException
    {
        /// <summary>
        /// Code 30005, Error level.
        /// </summary>
        public AdminItemNotFoundSmartException() : base(30005, ExceptionLevel.Error) { }
    }
}
