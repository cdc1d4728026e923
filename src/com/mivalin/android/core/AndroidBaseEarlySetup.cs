using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Runs once the application is created: the app's core early setup, then the essential
    /// sampling registrations when the app has sampling.
    /// </summary>
    public abstract class AndroidBaseEarlySetup
    {
        protected abstract ICoreEarlySetup createCoreEarlySetup();

        protected virtual ISamplingEarlySetup CreateSamplingEarlySetup()
        {
            return null;
        }

        public virtual void Initialize()
        {
            createCoreEarlySetup()?.Initialize();
            CreateSamplingEarlySetup()?.RegisterEssential();
        }
    }
}
