/*
 * Switches the current User and answers role checks for admin, sampler and supervisor, the user
 * type, and the operator's name and nullable id.
 */
namespace Shared
{
    public interface IUserLifecycleManager : ISavedStateOwner
    {
        void SwitchUser(User user);

        bool IsAdmin();
        bool IsSampler();
        bool IsSupervisor();
        LifecycleUserType GetUserType();

        string GetOperatorName();
        long? GetOpertorId();
        SmartBUConfiguration GetBUConfiguration();

        void Reset();
    }
}
