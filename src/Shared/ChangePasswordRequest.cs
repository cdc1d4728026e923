/*
 * Request carrying a user identifier with old and new passwords. Its get-only properties are set
 * once by the constructor.
 */
namespace Shared
{
    public class ChangePasswordRequest
    {
        public string userIdentifier { get; }
        public string oldPassword { get; }
        public string newPassword { get; }

        public ChangePasswordRequest(string userIdentifier, string oldPassword, string newPassword)
        {
            this.userIdentifier = userIdentifier;
            this.oldPassword = oldPassword;
            this.newPassword = newPassword;
        }
    }
}
