/*
 * A point-of-sale payment screen that adds bag handling to its base view model. OnViewCreate
 * builds a BagsManager, and load initialises it, so OnViewCreate must run before load or any
 * member that uses bagsManager. The finished-with-bags flag is saved and restored through view
 * model attributes. Whether any bags are held decides if the HUD shows and if back navigation is
 * allowed. The done button either syncs the order first or posts it at once, depending on whether
 * the last operation ran offline.
 */
using System;  
using Shared;
using System.Linq.Expressions;
using com.mivalin.payment.cashier.core;
using Shared.MivaLin.Interfaces;
using Shared.MivaLin.Views;

namespace com.mivalin.payment.cashier.pendingOrder.core
{
	public class PosPaymentViewModel : PosPaymentViewModelBase, IBagsManagerDelegate
	{
        private bool _finishedWithBags;

        public BagsManager bagsManager { get; private set; }

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            // The manager gets setFinishedWithBags as its completion callback and the base async
            // runner to execute its action handlers.
            bagsManager = new BagsManager(setFinishedWithBags, base.ExecuteActionHandlerAsync);
            bagsManager.bagsViewModelDelegate = this;

        }
        protected override void load ()
		{
			 base.load();
             bagsManager.init();
		}

        public override void WriteViewModelAttributes (IViewModelAttributesMediator viewModelAttributesMediator)
		{
			base.WriteViewModelAttributes (viewModelAttributesMediator);
            // The flag is stored under POST_ORDER_FINISHED_ATTR so that ReadViewModelAttributes
            // can restore it.
            viewModelAttributesMediator.PutBoolean(POST_ORDER_FINISHED_ATTR, _finishedWithBags);
        }

        public override void ReadViewModelAttributes (IViewModelAttributesMediator viewModelAttributesMediator)
		{
			base.ReadViewModelAttributes (viewModelAttributesMediator);
            // This reads false when the attribute is absent. It writes the field directly, so no
            // property change is raised here.
            _finishedWithBags = viewModelAttributesMediator.GetBoolean(POST_ORDER_FINISHED_ATTR, false);
        }
		protected override bool showHud () {
            // The HUD shows only when at least one bag is held, and a null list counts as none.
            // For example, Count 2 gives true, and null or 0 gives false.
            return bagsManager.bagsModelInspector.Bags != null && bagsManager.bagsModelInspector.Bags.Count > 0 ? true : false;
        }

        protected override bool canGoBack () {
            // This is the exact complement of showHud: back navigation is allowed only while no
            // bags are held.
            return bagsManager.bagsModelInspector.Bags == null || bagsManager.bagsModelInspector.Bags.Count == 0 ? true : false;
        }

        protected override void OnNavigation () {
            base.OnNavigation ();
            // Clearing the bag model on navigation leaves showHud false and canGoBack true
            // afterwards.
            bagsManager.bagsModelInspector.Clear ();
        }

        protected override void ReleaseOrderFinished()
        {
            base.ReleaseOrderFinished();
            bagsManager.bagsModelInspector.Clear();
            // The rating-screen flag is reset together with the bag model once the released order
            // finishes.
            GetApplicationAttributes().didShowRatingScreenInCurrentContext = false;
        }

        public bool FinishedWithBags
        {
            get
            {
                return _finishedWithBags;
            }
            set
            {
               _finishedWithBags = value;
                // The change is raised here so that anything bound to FinishedWithBags sees the
                // update.
                RaisePropertyChanged(() => FinishedWithBags);
            }
        }

        public void ExecuteGetBagsActionHandler(long storeId, Action getAllBagsResponse)
        {
            var handler = SmartResolver.GetInstance<IGetBagsActionHandler>();

            handler.Initialize(storeId);

            // The callback runs for every outcome. It records in the shared static
            // lastOperationOffline whether this request ended Offline, which doneButtonPressed
            // reads later, and only then calls getAllBagsResponse.
            base.ExecuteActionHandlerAsync(handler, true, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.Offline)
                    BaseViewModel.lastOperationOffline = true;
                else
                    BaseViewModel.lastOperationOffline = false;

                getAllBagsResponse();
            });
        }

        protected override void setFinishedWithBags()
        {
            FinishedWithBags = true;
        }

        public void doneButtonPressed()
        {
            // After an offline operation the order is synced first, and postOrder runs only from
            // onOrderSyncFinished. Otherwise the order is posted straight away.
            if (BaseViewModel.lastOperationOffline)            
                bagsManager.ExecuteOrderSyncActionHandler(onOrderSyncFinished);            
            else
                postOrder();
        }

        public void updatePrice(String newPrice)
        {
            Price = newPrice;
        }

        private void onOrderSyncFinished(bool offline)
        {
            if (offline)
            {
                // When the sync itself comes back offline, a timeout alert is shown and the order
                // is not posted.
                SmartPopup.Instance.Alert(new TimeOutSmartException());
            }
            else
            {
                // Price is refreshed from the synced order's total before posting.
                Price = GetSmartOrder().totalPrice.ToString() ?? "";
                postOrder();
            }
        }
	}

}
