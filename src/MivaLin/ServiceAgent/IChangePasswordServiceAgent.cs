/*
 * Initialize takes the new password before the old one; both are strings, so swapped arguments
 * compile unnoticed, and the outcome comes back as a bool.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IChangePasswordServiceAgent : IServiceAgentBase
    {
        void Initialize(string userId, string newPassword, string oldPassword, Action<bool> callbackAction);
    }
}
