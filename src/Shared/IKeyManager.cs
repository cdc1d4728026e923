/*
 * Downloads through a supplied runner that executes action handlers and reports their outcomes.
 */
using System;

namespace Shared
{
	public interface IKeyManager
	{        
		void download(Action<IActionHandlerBase, Action<ActionHandlerOutcome>> executeActionHandlerAsync);
	}
}
