/*
 * Contract for a cancellable async action that reports an ActionHandlerOutcome.
 */
using System.Threading.Tasks;

namespace Shared
{
	public interface IActionHandlerBase
	{
		Task<ActionHandlerOutcome> ExecuteAsync();

        void Cancel();
	}
}
