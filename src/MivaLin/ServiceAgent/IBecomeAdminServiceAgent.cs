/*
 * Marked Obsolete in favour of IAdminLoginServiceAgent, which keeps the same Action<User>
 * callback; here an isV4 flag accompanies the user id and password.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    [Obsolete("[3.16.0] This interface is obsolete- use IAdminLoginServiceAgent instead")]
    public interface IBecomeAdminServiceAgent : IServiceAgentBase
    {
        void Initialize(string appUserId, string adminPass, bool isV4, Action<User> callback);
    }
}
