/*
 * Contract for an async action whose result is a string, without cancellation.
 */
using System.Threading.Tasks;

namespace Shared
{
    public interface IActionHandlerStringBase
    {
        Task<string> ExecuteAsync();
    }
}
