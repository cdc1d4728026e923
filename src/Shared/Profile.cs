/*
 * An immutable pair of app version and uuid, set once in the constructor.
 */
namespace Shared
{
    public class Profile
    {
        public string appVersion { get; }

        public string uuid { get; }

        public Profile(string appVersion, string uuid)
        {
            this.appVersion = appVersion;
            this.uuid = uuid;
        }
    }
}
