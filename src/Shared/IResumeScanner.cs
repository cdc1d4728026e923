
/*
 * Exposes a single parameterless resumeScanner call.
 */
namespace Shared
{
    public interface IResumeScanner
    {

        void resumeScanner();

    }

}
