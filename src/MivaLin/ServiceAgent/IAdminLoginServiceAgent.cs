/*
 * The lowercase initialize takes a uuid and password and reports the resulting User through
 * callback.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IAdminLoginServiceAgent : IServiceAgentBase
    {
        void initialize(string uuid, string password, Action<User> callback);
    }
}
