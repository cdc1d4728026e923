/*
 * Navigation contract with one forward step and one back step.
 */
namespace com.mivalin.Sampling.core
{
    public interface ISamplingItemScanNavigator
    {
        #region Forewords and Backwards

        void NavigateForeward();

        void NavigateBack();

        #endregion Forewords and Backwards
    }
}
