/*
 * Relays binding updates to a bag-selection delegate. Its properties always read false or null and
 * only act when set.
 */
namespace Shared
{
    public class FinishedWithBagsListener
    {

        private IFinishedWithBagsDelegate mainView;


        public bool didDinish
        {
            get { return false; }

			set
			{
				// Setting true calls FinishedChoosingBags; setting false does nothing.
				if (value == true)
				{
					mainView.FinishedChoosingBags();
				}
			}

        }



        public bool didGetBags
        {
            get
            {
                return false;
            }

            set
            {
                // The bind handler runs only if the delegate has not already chosen bags.
                if (value == true && !mainView.didChooseBags())
                {
                    mainView.bagsViewBindHandler();
                }
            }
        }

        public System.Collections.Generic.List<ScannedItem> Bags
        {
            get { return null; }

            set
            {
                // Only a non-empty list triggers didGetBags; null or empty input is ignored.
                if (!(value == null) && value.Count > 0)
                {
                    didGetBags = true; // to update the binding
                }
            }
        }

        public FinishedWithBagsListener(IFinishedWithBagsDelegate view)
        {
            // The view must be non-null, because every setter calls it.
            this.mainView = view;
        }

    }
}
