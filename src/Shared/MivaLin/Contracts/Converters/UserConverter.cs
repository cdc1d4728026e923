/*
 * Converts a user contract into a User and maps systemRoles through RoleConverter. A null contract
 * gives null, and a null role list gives null roles.
 */
using System;
using System.Collections.Generic;
namespace Shared.MivaLin.Contracts.Converters
{
    public class UserConverter
    {
        private RoleConverter roleConverter;

        public UserConverter()
        {
            roleConverter = new RoleConverter();
        }

        public User Convert(UserContract userContract)
        {
            if(userContract == null)
            {
                return null;
            }

            // Unknown role values become AdminRo inside RoleConverter instead of being dropped.
            List<Role> roles = roleConverter.Convert(userContract.systemRoles);

            return new User(userContract.id, roles, userContract.userName, userContract.name);
        }
    }
}
