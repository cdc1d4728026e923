/*
 * Shows the box list for the selected store. OnViewCreate reads the store id from the
 * selected-store inspector. It loads boxes through an action handler only when the shared box
 * inspector holds none. A row click stores the chosen box id in the box inspector before
 * navigating to the box screen. GoBack clears the list, so the next creation reloads it.
 */
using System.Collections.Generic;

namespace Shared
{
    public class OperatorBoxListViewModel : AdminMenuViewModel
    {
        public IOperatorBoxListModelInspector boxesModelInspector { get; private set; }

        /// <summary>
        /// Captured once in OnViewCreate; load() uses this copy, not a fresh read from the
        /// inspector.
        /// </summary>
        long storeId;
        ISelectedStoreActivityModelInspector selectedStoreActivityModelInspector; 

        public override void OnViewCreate()
        {
            base.OnViewCreate();

            selectedStoreActivityModelInspector = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();
            storeId = selectedStoreActivityModelInspector.StoreId;
            boxesModelInspector = SmartResolver.GetInstance<IOperatorBoxListModelInspector>();
            // A non-empty list left from an earlier visit is kept, and no request is sent.
            if(boxesModelInspector.Boxes != null && boxesModelInspector.Boxes.Count > 0)
            {
                return;
            }
            load();
        }

        public void load()
        {
            ExecuteGetOperatorBoxListActionHandler();
        }

        /// <summary>
        /// position indexes boxesModelInspector.Boxes directly, so it must lie within 0..Count-1.
        /// </summary>
        public void OnRowClicked(int position)
        {
            // The id is set before navigating, so the selection reaches the next screen through
            // the shared inspector.
            SmartResolver.GetInstance<IOperatorBoxModelInspector>().BoxId = boxesModelInspector.Boxes[position].id;
            SmartNavigator.Instance.Navigate<OperatorBoxViewModel>();
        }

        private void ExecuteGetOperatorBoxListActionHandler()
        {
            var getBoxListActionHandler = SmartResolver.GetInstance<IGetOperatorBoxListActionHandler>();
            getBoxListActionHandler.Initialize(storeId);
            ExecuteActionHandlerAsync(getBoxListActionHandler);
        }

        public void GoBack()
        {
            boxesModelInspector.Clear();
            SmartNavigator.Instance.Navigate<AdminOrderListViewModel>();
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return adminComponents;
        }
    }
}
