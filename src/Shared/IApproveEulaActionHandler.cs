/*
 * Action handler contract configured through a lowercase initialize that takes a user id string.
 */
namespace Shared {
    public interface IApproveEulaActionHandler : IActionHandlerBase {
        void initialize(string userId);
    }
}
