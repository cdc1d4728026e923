/*
 * Shows a SmartException with a message parameter, can hide the cancel option, and reports its
 * outcome to a bool completion handler.
 */
using Shared;
using System;
namespace com.mivalin.android.core.sdk
{
    public interface IResetOrderView
    {
        void Show(SmartException exception, string messageParam, Action<bool> completionHandler, bool shouldHideCancel);
    }
}
