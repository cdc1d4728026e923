/*
 * Sign-in payload built from the device uuid, the app version and an optional device type.
 */
namespace Shared
{
    public class SignInRequest
    {
        public string uuid { get; }

        public string appVersion { get; }

        public string password { get; }

        public string deviceType { get; }

        public Profile profile { get; }

        public SignInRequest(string uuid, string appVersion, string deviceType = null)
        {
            this.uuid = uuid;
            // The uuid is also used as the password, and the nested profile repeats the same uuid
            // and version.
            password = uuid;
            this.appVersion = appVersion;
            this.deviceType = deviceType;
            profile = new Profile(appVersion, uuid);
        }
    }
}
