/*
 * show takes a message parameter and a completion Action with no arguments.
 */
using System;
namespace Shared.MivaLin.Popups
{
    public interface IWifiPopupView
    {
        void show(string messageParam, Action completion);
    }
}
