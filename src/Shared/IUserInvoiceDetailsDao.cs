namespace Shared
{
    /// <summary>
    /// Persists a single set of invoice details; saving again replaces the earlier set.
    /// </summary>
    public interface IUserInvoiceDetailsDao
    {
        /// <summary>
        /// saves the user invoice details
        /// </summary>
        /// <param name="details">user invoice details</param>
        void save(UserInvoiceDetails details);

        /// <summary>
        /// returns the previously saved user invoice details
        /// </summary>
        /// <returns>uer invoice details, or null</returns>
        UserInvoiceDetails get();

        /// <summary>
        /// removes the saved user invoice details from the persistence
        /// </summary>
        void remove();
    }
}
