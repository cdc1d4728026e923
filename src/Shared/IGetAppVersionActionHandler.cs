/*
 * Action handler configured with a string success callback and a SmartException error callback.
 */
using System;

namespace Shared
{
    public interface IGetAppVersionActionHandler : IActionHandlerBase
    {
        void Initialize(Action<string> successCallback, Action<SmartException> errorCallback);
    }
}
