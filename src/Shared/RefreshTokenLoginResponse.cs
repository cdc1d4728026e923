/*
 * Response carrying a user name and token on top of the BaseResponse fields.
 */
namespace Shared
{
    public class RefreshTokenLoginResponse : BaseResponse
    {
        public string userName { get; set; }
        public string token { get; set; }
    }
}
