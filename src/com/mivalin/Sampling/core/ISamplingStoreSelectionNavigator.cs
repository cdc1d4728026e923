/*
 * Navigation contract for store selection, with a Boolean support check plus one forward step and
 * one back step.
 */
using System;

namespace com.mivalin.Sampling.core {
    public interface ISamplingStoreSelectionNavigator
    {

        #region Support

        Boolean IsSupported();

        #endregion Support

        #region Forewords and Backwards

        void NavigateForeward();
        void NavigateBack();

        #endregion Forewords and Backwards
    }
}
