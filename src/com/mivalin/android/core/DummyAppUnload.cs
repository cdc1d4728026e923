/*
 * Implements IAppUnloader with an Unload method that does nothing.
 */
using Shared;

namespace com.mivalin.android.core
{
    public class DummyAppUnload: IAppUnloader
    {
        public void Unload()
        {
            
        }
    }
}
