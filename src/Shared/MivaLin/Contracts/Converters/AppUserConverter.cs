/*
 * Builds a domain AppUser from an AppUserContract, in one direction only. Scalar fields are copied
 * as they are, and the nested member contract becomes a Member when one is present.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class AppUserConverter
    {
        public AppUser Convert(AppUserContract appUserContract)
        {
            if(appUserContract == null)
            {
                return null;
            }

            var memberContract = appUserContract.member;

            // A contract with no member yields an AppUser whose member is null, not an empty
            // Member.
            Member member = null;
            if (memberContract != null)
            {
                member = new Member(memberContract.dataExtenders, memberContract.customer);
            }

            var appUser = new AppUser(appUserContract.id, appUserContract.name, appUserContract.uuid, appUserContract.appVersion,
                appUserContract.trustLevel, member);

            return appUser;
        }
    }
}
