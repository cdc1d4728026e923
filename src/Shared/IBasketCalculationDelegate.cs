/*
 * Callback contract that is told when a basket calculation's Execute starts and ends, and that has
 * a dispose hook.
 */
namespace Shared {
    public interface IBasketCalculationDelegate {

        void onExecuteStart(IBasketCalculation basketCalculation);
        void onExecuteEnd(IBasketCalculation basketCalculation);
        void dispose();
    }
}
