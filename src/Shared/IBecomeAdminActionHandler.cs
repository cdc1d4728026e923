/*
 * Obsolete action handler contract that takes an app user id and an admin password, with isV4
 * defaulting to true. The attribute names its replacement.
 */
using Microsoft.Extensions.Configuration;
using System;
namespace Shared
{
	[System.Obsolete("[3.16.0] This interface is obsolete- use IAdminLoginctionHandler instead")]
	public interface IBecomeAdminActionHandler : IActionHandlerBase
	{
		void Initialize(string appUserId, string adminPass, bool isV4 = true);
	}
}
