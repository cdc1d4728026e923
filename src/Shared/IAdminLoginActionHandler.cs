/*
 * Action handler for admin sign-in, given an identifier and password through initialize.
 */
using System;

namespace Shared
{
    public interface IAdminLoginActionHandler : IActionHandlerBase
    {
        void initialize(String uuid, String password);
    }
}
