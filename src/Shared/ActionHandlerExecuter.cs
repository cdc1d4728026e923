/*
 * Runs action handlers and passes each outcome to an optional callback. ExecuteAsync allows one
 * handler at a time per instance through isInProcess, while SilentExecuteAsync skips that guard.
 * The cancel flag and the token-source list are static, so every instance shares them, and
 * requestCancel applies the action supplied by the caller to each source.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Shared;

namespace Shared
{
    public class ActionHandlerExecuter
    {
        public static List<CancellationTokenSource> cancelSrcs { get; private set; } = new List<CancellationTokenSource>();

        public static bool cancelRequested { get; private set; }

        public bool isInProcess { get; set; }

        /// <summary>
        /// Returns false and reports InProcess without running when a handler is already running
        /// here. If the handler throws, isInProcess is reset to false.
        /// </summary>
        public async Task<bool> ExecuteAsync(IActionHandlerBase actionHandler, System.Action<ActionHandlerOutcome> callback = null)
        {
            if (isInProcess)
            {
                callback?.Invoke(ActionHandlerOutcome.InProcess);
                return false;
            }

            // Cleared at the start of each guarded run, so a cancel requested earlier no longer
            // shows once a new handler starts.
            cancelRequested = false;
            isInProcess = true;
            ActionHandlerOutcome result;
            try
            {
                result = await actionHandler.ExecuteAsync();
            }
            finally
            {
                isInProcess = false;
            }
            // Reached only when the handler returns normally; if it throws, the callback is
            // skipped and the exception reaches the caller.
            callback?.Invoke(result);
            return true;
        }

        public async Task<bool> SilentExecuteAsync(IActionHandlerBase actionHandler, System.Action<ActionHandlerOutcome> callback = null)
        {
            if (cancelSrcs == null)
            {
                cancelSrcs = new List<CancellationTokenSource>();
            }

            // Does not check or set isInProcess and does not reset cancelRequested, so this can
            // run while a guarded handler is running.
            var result = await actionHandler.ExecuteAsync();
            callback?.Invoke(result);
            return true;
        }

        public void requestCancel(System.Action<CancellationTokenSource> cancelToken)
        {
            cancelRequested = true;
            if (cancelSrcs != null)
            {
                cancelSrcs.ForEach(cancelToken);
            }
        }
    }
}
