namespace Shared.MivaLin.Contracts
{
    /// <summary>
    /// Interface left as a type for the setup action handler injection.
    /// </summary>
    public interface ISetupContract
    {
        /// <summary>
        /// Called once at startup to register the setup handler's dependencies.
        /// </summary>
        void Register();
    }
}
