/*
 * Operator state owner: sets the user, checks roles, and reads the nullable operator id and the
 * operator name.
 */
using Microsoft.Extensions.Configuration;
using MvvmCross;
using System;

namespace Shared
{
    public interface IOperatorModelInspector : ISavedStateOwner
    {
		void SetUser(User user);
		Boolean HasRole(Role role);
		long? GetOperatorId();
		String GetOperatorName();
    }
}
