/*
 * Response wrapping one user contract on top of BaseResponse.
 */
namespace Shared.MivaLin.Contracts.Responses
{
    public class UserResponse : BaseResponse
    {
        public UserContract user { get; set; }
    }
}
