/*
 * Loads from a URL on behalf of a view model, taking an object and handing the response bytes and
 * a flag to a callback. It returns a task carrying a success flag.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace Shared
{
    public interface IAsyncLoader
    {
        /// <summary>
        /// silent defaults to false and the cancel handler is optional, defaulting to null.
        /// </summary>
        Task<bool> GeneralAsyncLoad(BaseViewModel viewModel, String url, Object obj, Action<Byte[], Boolean> responseStreamHandler, bool silent = false, Action<Byte[], Boolean> cancelStreamHandler = null);
    }
}
