/*
 * A warning that carries the list of reasons returned with it, built from an existing
 * SmartWarning.
 */
using System.Collections.Generic;

namespace Shared
{
	public class PushOrderSmartWarning : SmartWarning
	{
        public List<ReasonType> Reasons { get; set; }

        public PushOrderSmartWarning(SmartWarning warning, List<ReasonType> reasons) : base(warning){
			this.Reasons = reasons;
        }
    }
}
