namespace Shared
{
    /// <summary>
    /// Admin order details view model.
    /// </summary>
    public class AdminOrderDetailsViewModel : BaseViewModel
    {
        #region view life-cyle
        /// <summary>
        /// Raises the view create event.
        /// </summary>
        public override void OnViewCreate()
        {
            base.OnViewCreate();
        }

        public override void OnViewStart()
        {
            base.OnViewStart();
        }

        #endregion

        #region état de la vue

        /// <summary>
        /// The inspector comes from the resolver on every call instead of being cached, so the view
        /// always gets the resolver's current instance.
        /// </summary>
        public IAdminOrderDetailsTabsModelInspector GetIOrderDetailsModelInspector()
        {
            return SmartResolver.GetInstance<IAdminOrderDetailsTabsModelInspector>();
        }

        #endregion
    }
}
