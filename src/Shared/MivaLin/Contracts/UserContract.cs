/*
 * Describes a system user by id, user name, display name and roles.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts
{
	public class UserContract
	{
		public long id { get; set; }

		public List<RoleContract> systemRoles { get; set; }

		public string userName { get; set; }

		public string name { get; set; }
	}
}
