/*
 * Request holding a uuid and a pin code for an admin login; both are stored exactly as given.
 */
using Shared;

 

namespace Shared.MivaLin.Contracts.Requests
{
    public class AdminLoginRequest
    {
        public string uuid { get; set; }
        public string pinCode { get; set; }

        public AdminLoginRequest(string uuid, string pinCode)
        {
            this.uuid = uuid;
            this.pinCode = pinCode;
        }
    }
}
