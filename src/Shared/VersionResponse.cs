/*
 * Version data: an id, a server value, supported and latest values per platform, and a supported
 * EULA value.
 */
namespace Shared
{
    public class VersionResponse : BaseResponse
    {
        public long id { get; set; }
        public string server { get; set; }
        public string iosSupported { get; set; }
        public string androidSupported { get; set; }
        public string zebraSupported { get; set; }
        public string iosLatest { get; set; }
        public string androidLatest { get; set; }
        public string zebraLatest { get; set; }
        public string eulaSupported { get; set; }
    }
}
