/*
 * Answers, for each int exception code, whether an image should accompany it.
 */
namespace Shared.MivaLin.Popups
{

    public interface ISmartExceptionImage
    {
        bool shouldShowImage(int exceptionCode);
    }
}
