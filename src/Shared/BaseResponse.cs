/*
 * A shared response envelope: a header with a status, an optional code and level, and message
 * texts. A user-contract response is built on it.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class BaseResponse
    {
        public ResponseHeader header { get; set; }
    }

    public class ResponseHeader
    {
        public ResponseStatus status { get; set; }

        public int? code { get; set; }

        public ExceptionLevel? level { get; set; }

        public string message { get; set; }

        public string description { get; set; }

        public ResponseHeader()
        {
        }

        /// <summary>
        /// Copies the exception's code, level, message and description as they stand, together with
        /// the given status.
        /// </summary>
        public ResponseHeader(SmartException e, ResponseStatus status)
        {
            code = e.code;
            level = e.level;
            message = e.message;
            description = e.description;
            this.status = status;
        }
    }
}

namespace Shared
{
    public class AppUserResponse : BaseResponse
    {
        public AppUserContract appUser { get; set; }
    }
}
