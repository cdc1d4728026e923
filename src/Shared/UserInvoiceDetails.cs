namespace Shared
{/// <summary>
    /// User's Invoice details
    /// We should have this class for multiple reansons: 1-This class is SDK specific; 2- not all properties are provided inside `UserDTO`
    /// </summary>
    public class UserInvoiceDetails
    {
        public string name { get; }
        public string socialSecurityNumber { get; }
        public string email { get; }

        /// <summary>
        /// Initiates a new `UserInvoiceDetails` object
        /// </summary>
        /// <param name="name">The user's name</param>
        /// <param name="socialSecurityNumber">The user's identification number</param>
        /// <param name="email">The user's email</param>
        public UserInvoiceDetails(string name, string socialSecurityNumber, string email)
        {
            this.name = name;
            this.socialSecurityNumber = socialSecurityNumber;
            this.email = email;
        }
    }
}
