/*
 * EULA approval request keyed only by a uuid; the type is marked Obsolete, so each use raises a
 * warning.
 */
using System;
using Shared;

namespace Shared.MivaLin.Contracts.Requests
{
    [Obsolete("Should call V4 since release 3.12")]
    public class ApproveEulaV3Request
    {
        public string uuid { get; set; }

        public ApproveEulaV3Request(string uuid)
        {
            this.uuid = uuid;
        }
    }
}
