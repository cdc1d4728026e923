/*
 * Dots-menu view for adding a sample, with a delegate and window attach/detach hooks.
 */
namespace Shared
{
    public interface IAddSampleView : IDotsMenuDelegate
    {
        IAddSampleViewDelegate viewDelegate { get; set; }
        void OnAttachedToWindow();
        void OnDetachedFromWindow();
    }
}
