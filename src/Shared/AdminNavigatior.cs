/*
 * Routes the app to a screen based on the signed-in user's role and on which model inspectors are
 * currently initialized. Admins and supervisors go through a store selection, order list and order
 * flow. Samplers are handed to the sampling lifecycle manager and the sampling navigator.
 * NavigateToInitialView wipes per-session inspector state before it picks a start screen.
 * NavigateAsOperator keeps that state and resumes at the first screen whose inspector is still
 * initialized, falling back to NavigateToInitialView. Edit-order and edit-own-bags modes are flags
 * on the edit-mode inspector: the public methods set them and the private helpers clear them.
 */
namespace Shared {
    public class AdminNavigatior : IAdminNavigatior {

        #region Managers & Inspectors

        /// <summary>
        /// Resolved once when the navigator is constructed and used for the role checks; the other
        /// collaborators are resolved again on each call.
        /// </summary>
        private IUserLifecycleManager userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
        private IStoreActivityModelInspector storeSelectionModelInspector = SmartResolver.GetInstance<IStoreActivityModelInspector>();

        #endregion

        #region IAdminNavigatior

        /// <summary>
        /// A user who is neither admin, supervisor nor sampler gets no navigation at all from this
        /// method.
        /// </summary>
        public void NavigateToInitialView() {
            // Admin and supervisor are checked before sampler, so a user who reports both admin
            // and sampler takes the admin path.
            bool isAdminOrSupervisor = userLifecycleManager.IsAdmin() || userLifecycleManager.IsSupervisor();
            bool isSampler = userLifecycleManager.IsSampler();

            if (isAdminOrSupervisor) {
                // start fresh and reset parms
                clearEditOrderMode();
                // Only the sampling manager is reached through ?., so if it is missing it is
                // skipped instead of reset.
                SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Reset();
                SmartResolver.GetInstance<IOperatorBoxModelInspector>().Clear();
                SmartResolver.GetInstance<IOperatorBoxListModelInspector>().Clear();
                SmartResolver.GetInstance<IOrderListModelInspector>().Clear();
                SmartResolver.GetInstance<ISelectedOrderHeaderModelInspector>().Clear();
                SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>().Clear();
                // clear operator from possible transaction
                SmartResolver.GetInstance<ITransactionLifecycleManager>().ResetOperator();

                // With more than one store the admin picks one. With exactly one store it is
                // selected automatically. With none, the selection screen is shown anyway.
                if (storeSelectionModelInspector.HasMultipleStores()) {
                    SmartNavigator.Instance.Navigate<AdminStoreSelectionViewModel>();
                } else if (storeSelectionModelInspector.HasStores()) {
                    // The selected-store inspector was cleared above, so it is initialized again
                    // and filled from the only store before the order list opens.
                    Store store = storeSelectionModelInspector.StoreActivities[0].store;
                    ISelectedStoreActivityModelInspector inspector = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();
                    inspector.Initialize();
                    inspector.IsOrderingInActive = store.isOrderingInactive;
                    inspector.StoreId = store.id;
                    inspector.StoreName = store.name;
                    inspector.SetSelectedBUConfiguration(store.configuration);
                    SmartNavigator.Instance.Navigate<AdminOrderListViewModel>();
                } else {
                    SmartNavigator.Instance.Navigate<AdminStoreSelectionViewModel>();
                }
            } else if (isSampler) {
                // start fresh and reset parms
                var instance = SmartResolver.GetInstance<ISamplingLifecycleManager>();
                // Reset then Initialize gives the sampler a fresh session before the sampling
                // navigator picks its screen.
                instance?.Reset();
                instance?.Initialize();
                SmartResolver.GetInstance<ISamplingNavigator>()?.NavigateToInitialView();
            }
        }

        /// <summary>
        /// Resumes without clearing state. An active SmartOrder takes precedence, and within it the
        /// order is: validation override reasons, then edit mode, then the order page. Without an
        /// order the order is: sampling session, open operator box, box list, selected store, and
        /// finally NavigateToInitialView, which resets everything.
        /// </summary>
        public void NavigateAsOperator() {
            bool isAdminOrSupervisor = userLifecycleManager.IsAdmin() || userLifecycleManager.IsSupervisor();
            bool isSampler = userLifecycleManager.IsSampler();

            if (isAdminOrSupervisor) {
                
                if (SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder() != null) {
                     
                    if (SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>().IsInitialized()) {
                        SmartNavigator.Instance.Navigate<ValidationOverrideReasonsViewModel>();
                    } else if(SmartResolver.GetInstance<IEditModeModelInspector>() is var editInspector && editInspector.isEditMode) {
                        // Own-bags mode is only considered while isEditMode is also true.
                        if(editInspector.isEditOwnedBagsMode) {
                            SmartNavigator.Instance.Navigate<KnownItemsViewModel>();
                        } else {
                            SmartNavigator.Instance.Navigate<MainViewModel>();
                        }
                    } else {
                        SmartNavigator.Instance.Navigate<AdminOrderPageViewModel>();
                    }
                } else {
                     
                    // The ?? false treats a missing sampling manager as not initialized.
                    if (SmartResolver.GetInstance<ISamplingLifecycleManager>()?.IsInitialized() ?? false) {
                        SmartResolver.GetInstance<ISamplingNavigator>()?.NavigateAsSampler();
                    } else if (SmartResolver.GetInstance<IOperatorBoxModelInspector>().IsInitialized()) {
                        SmartNavigator.Instance.Navigate<OperatorBoxViewModel>();
                    } else if (SmartResolver.GetInstance<IOperatorBoxListModelInspector>().IsInitialized()) {
                        SmartNavigator.Instance.Navigate<OperatorBoxListViewModel>();
                    } else if (SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>().IsInitialized()) {
                        SmartNavigator.Instance.Navigate<AdminOrderListViewModel>();
                    } else {
                        NavigateToInitialView();
                    }
                }
            } else if (isSampler) {
                 
                // Samplers are initialized but not reset here, in contrast to
                // NavigateToInitialView.
                SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Initialize();
                SmartResolver.GetInstance<ISamplingNavigator>()?.NavigateAsSampler();
            }
        }

        /// <summary>
        /// Switching to a null user and then completing sign-in with null leaves no user signed in;
        /// this method makes no navigation call of its own.
        /// </summary>
        public void ExitAdmin() {
            var userInspector = SmartResolver.GetInstance<IUserLifecycleManager>();
            userInspector.SwitchUser(null);

            // signIn with no user
            SmartResolver.GetInstance<ILocalizationUtil>().SignInCompleted(null);
        }

        public void NavigateToEditOrder() {
            IEditModeModelInspector inspector = SmartResolver.GetInstance<IEditModeModelInspector>();
            inspector.Initialize();
            SmartResolver.GetInstance<IDepartmentsModelInspector>()?.Initialize();
            // While this flag stays true, NavigateAsOperator sends an admin with an active order
            // back to MainViewModel.
            inspector.isEditMode = true;
            SmartNavigator.Instance.Navigate<MainViewModel>();
        }

        public void ExitEditOrderMode() {
            // Must run before NavigateAsOperator, which checks isEditMode; otherwise the user
            // would be routed straight back into MainViewModel.
            clearEditOrderMode();
            NavigateAsOperator(); 
        }

        public void NavigateToEditOwnBags() {
            // Only the own-bags flag is set; edit-order mode must already be on for
            // NavigateAsOperator to honour it.
            SmartResolver.GetInstance<IEditModeModelInspector>().isEditOwnedBagsMode = true;
            SmartNavigator.Instance.Navigate<KnownItemsViewModel>();
        }

        public void ExitEditOwnBagsMode() {
            clearEditOwnBagsMode();
            // Returns to MainViewModel rather than the order page, because edit-order mode is
            // still on.
            SmartNavigator.Instance.Navigate<MainViewModel>();
        }

        #endregion

        #region Private Helpers

        private void clearEditOrderMode() {
            // Clears own-bags mode first, so leaving edit-order mode drops both flags.
            clearEditOwnBagsMode();
            SmartResolver.GetInstance<IDepartmentsModelInspector>()?.Clear();
            SmartResolver.GetInstance<IEditModeModelInspector>().Clear();
        }

        private void clearEditOwnBagsMode() {
            // Known scanned items are cleared only for the Operator user type; for any other type
            // only the flag is reset.
            if (SmartResolver.GetInstance<IUserLifecycleManager>().GetUserType() == LifecycleUserType.Operator) {
                SmartResolver.GetInstance<ITransactionLifecycleManager>().ClearKnownScannedItems();
            }
            SmartResolver.GetInstance<IEditModeModelInspector>().isEditOwnedBagsMode = false;
        }

        #endregion

    }
}
