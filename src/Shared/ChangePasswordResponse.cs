/*
 * Response envelope that adds a succeeded flag to the BaseResponse fields.
 */
namespace Shared
{
    public class ChangePasswordResponse : BaseResponse
    {
        public bool succeeded { get; set; }

        public ChangePasswordResponse()
        {
        }
    }
}
