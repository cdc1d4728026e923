/*
 * Action handler contract configured through a parameterless lowercase initialize.
 */
namespace Shared {
    public interface IMobileConfigurationActionHandler : IActionHandlerBase {
        void initialize();
    }
}
