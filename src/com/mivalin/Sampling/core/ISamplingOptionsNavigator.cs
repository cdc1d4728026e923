/*
 * Navigation contract that reports through IsSupported whether it applies, and offers one forward
 * step and one back step.
 */
namespace com.mivalin.Sampling.core
{
    public interface ISamplingOptionsNavigator {

        #region Support

        bool IsSupported();

        #endregion Support

        #region Forewords and Backwards

        void NavigateForeward();

        void NavigateBack();

        #endregion Forewords and Backwards

    }
}
