using System.Threading.Tasks;

namespace MivaLin.ServiceAgent
{
    /// <summary>
    /// Common base for service agents: an agent is configured through its own Initialize method,
    /// then run with Execute.
    /// </summary>
    public interface IServiceAgentBase
    {
        /// <summary>
        /// Asynchronously executes logic.
        /// </summary>
        /// <returns>Task</returns>
        Task Execute();

        /// <summary>
        /// Entry point to cancel logic. 
        /// Should implementation support cancelable cancel logic, 
        /// de-allocate any available resources and notify verbosely.
        /// </summary>
        void Cancel();
    }
}
