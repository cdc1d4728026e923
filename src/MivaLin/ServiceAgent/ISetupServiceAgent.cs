/*
 * Setup contract with two registration entry points, Register and RegisterMock, and no service
 * agent base.
 */
namespace MivaLin.ServiceAgent
{
    public interface ISetupServiceAgent
    {
        void Register();
        void RegisterMock();
    }
}
