/*
 * Customer is 0 and Operator 1; SetUserType and GetUserType take and return it.
 */
namespace Shared
{
    public enum LifecycleUserType
    {
        Customer,
        Operator
    }
}
