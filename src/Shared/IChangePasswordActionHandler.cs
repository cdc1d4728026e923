/*
 * Action handler contract configured with a change-password request through its Inititialize
 * method.
 */
namespace Shared {
    public interface IChangePasswordActionHandler : IActionHandlerBase
    {
        void Inititialize(ChangePasswordRequest request);
    }
}
