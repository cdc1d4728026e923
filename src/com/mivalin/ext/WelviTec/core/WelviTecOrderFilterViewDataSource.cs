/*
 * Order filter data source for WelviTec that reports pending approval as unsupported.
 */
using Shared;

namespace com.mivalin.ext.WelviTec.core
{
    public class WelviTecOrderFilterViewDataSource : OrderFilterViewDataSource
    {
        protected override bool pendingApprovalSupported()
        {
            return false;
        }
    }
}
