/*
 * Request listing ids whose pay status is to be updated, with an optional store code.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Shared;

namespace Shared.MivaLin.Contracts.Requests
{
    public class UpdatePayStatusRequest
    {
        public List<long> ids { get; set; }

        public string storeCode { get; set; }

        public UpdatePayStatusRequest (List<long> ids, string storeCode)
        {
            this.ids = ids;
            this.storeCode = storeCode;
        }
        /// <summary>
        /// Shorthand form that leaves storeCode null.
        /// </summary>
        public UpdatePayStatusRequest (List<long> ids) : this(ids, null)
        {
        }
    }
}
