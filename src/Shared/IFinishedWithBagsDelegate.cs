/*
 * Callback contract for finishing the choice of bags, binding the bags view and checking whether
 * bags were chosen.
 */
namespace Shared {
    public interface IFinishedWithBagsDelegate {  
        void FinishedChoosingBags();
		void bagsViewBindHandler();
        bool didChooseBags();      
    }
}
