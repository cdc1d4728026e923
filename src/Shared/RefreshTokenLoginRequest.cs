/*
 * A login request that sends the given uuid as both the user and the password.
 */
namespace Shared
{
    public class RefreshTokenLoginRequest
    {
        public string user { get; }

        public string password { get; }

        public RefreshTokenLoginRequest(string uuid)
        {
            user = uuid;
            password = uuid;     
        }
    }
}
