/*
 * Five roles, Supervisor 0 through AdminRo 4, aligned by position with RoleContract.
 */
namespace Shared
{
    public enum Role
    {
        Supervisor,
        Admin,
        Sdk,
        Sampler,
        AdminRo
    }
}
