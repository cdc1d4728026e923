/*
 * A lazily created singleton with no members of its own. Instance creates it on first access and
 * returns that same object afterwards.
 */
namespace Shared
{
    public class SamplingManager
    {
        private static SamplingManager instance;

        public static SamplingManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SamplingManager();
                }

                return instance;
            }
        }
    }
}
