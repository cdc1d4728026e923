using MvvmCross.Core.ViewModels;
using Shared;
using MivaLin.ServiceAgent.ScaleServiceAgent;
using com.mivalin.devices.api;
using com.mivalin.mobilebar.shared.Sampling.Core.ItemSampleScanning.BeanColsDynamicInspectors;
using com.mivalin.exceptions;

namespace com.mivalin.Sampling.core
{
    public enum ChosenCartType
    {
        /// <summary>
        /// None means no type picked yet, and done stays disabled while the picker is shown.
        /// </summary>
        None, Cart, basket
    }
}
