namespace Shared
{
    /// <summary>
    /// Interface left as a type for the setup action handler injection.
    /// </summary>
    public interface ISetupActionHandler
    {
        /// <summary>
        /// Called once at startup to register the setup handler's dependencies.
        /// </summary>
        void Register();
    }
}
