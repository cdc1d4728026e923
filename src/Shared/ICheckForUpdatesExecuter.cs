/*
 * Update checker that is set up with a completion action, an optional callback and an optional
 * URL, and is then run with Execute.
 */
using System;

namespace Shared
{
	public interface ICheckForUpdatesExecuter
	{
		void Initialize(Action<int, bool, string, string> updateCheckCompletedAction, Action<bool> callback = null, String updateUrl = null);
		void Execute();
	}
}
