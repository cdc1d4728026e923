using System;
using System.Diagnostics.Contracts;

namespace Shared
{
    /// <summary>
    /// User identified by either a numeric id or a customer id string.
    /// </summary>
    public class UserType
    {
        public Int64 id { get; set; }
        public string customerId { get; set; }

        /// <summary>
        /// Each constructor sets one identifier; the other stays at 0 or null.
        /// </summary>
        public UserType(Int64 id)
        {
            this.id = id;
        }

        public UserType(string customerId)
        {
            this.customerId = customerId;
        }
    }
}
