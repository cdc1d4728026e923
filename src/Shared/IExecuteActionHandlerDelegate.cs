/*
 * Delegate that runs an action handler asynchronously, showing the HUD by default and taking an
 * optional completion, and that refreshes its view.
 */
namespace Shared
{
    public interface IExecuteActionHandlerDelegate
    {
        void updateView();
        void ExecuteActionHandlerAsync(IActionHandlerBase actionHandler, bool showHud = true, System.Action<ActionHandlerOutcome> completion = null);
    }
}
