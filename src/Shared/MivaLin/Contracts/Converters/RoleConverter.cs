/*
 * Maps RoleContract enum values to Role values, with overloads for a list, a nullable value and a
 * plain value. Unlike the other list converters, the list overload drops nothing, because every
 * entry maps to some Role.
 */
using System;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Converters
{
    public class RoleConverter
    {
        public List<Role> Convert(List<RoleContract> roleContracts)
        {
            if(roleContracts == null)
            {
                return null;
            }
            List<Role> roles = new List<Role>();
            foreach(RoleContract roleContract in roleContracts)
            {
                roles.Add(Convert(roleContract));
            }
            return roles;
        }

        /// <summary>
        /// A null input stays null, and any other value goes to the plain overload.
        /// </summary>
        public Role? Convert(RoleContract? roleContract)
        {
            if(null == roleContract)
            {
                return null;
            }
            return Convert(roleContract.Value);
        }

        public Role Convert(RoleContract roleContract)
        {
            // Any value not listed here falls through to AdminRo, the same result as
            // RETAILER_ADMIN_RO. An unrecognized role therefore becomes AdminRo rather than
            // causing an error.
            switch(roleContract)
            {
                case RoleContract.ROLE_SUPERVISOR:
                    return Role.Supervisor;
                case RoleContract.ROLE_ADMIN:
                    return Role.Admin;
                case RoleContract.ROLE_SDK:
                    return Role.Sdk;
                case RoleContract.ROLE_SAMPLER:
                    return Role.Sampler;
                case RoleContract.RETAILER_ADMIN_RO:
                    return Role.AdminRo;
            }
            return Role.AdminRo;
        }
    }
}
