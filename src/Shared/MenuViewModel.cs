/*
 * Base view model for a menu that builds the visible entries and carries the actions they start:
 * admin sign-in, order release, pushing an order, rating, leaving edit mode and switching between
 * the server and mock service agents. Subclasses supply getMenuComponents, and the protected lists
 * hold preset candidate sets. ReOrderMenu filters a candidate list by user type, configuration and
 * order state into up to three sections separated by Separator entries, and stores the result in
 * components. Each action resolves its handler or inspector through SmartResolver, runs it through
 * ExecuteActionHandlerAsync and continues in the outcome callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MivaLin.ServiceAgent;
using Shared.MivaLin.Interfaces;

namespace Shared
{
    public abstract class MenuViewModel : BaseViewModel
	{
        /// <summary>
        /// Replaced with a new list by setComponnents on each rebuild rather than changed in place.
        /// </summary>
        public List<MenuComponent> components;
        protected string _orderId;
        protected int _count;

        public abstract List<MenuComponent> getMenuComponents();

        public string OrderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                _orderId = value;
                // The change notification lets bound views refresh; Count works the same way.
                base.RaisePropertyChanged(() => OrderId);
            }
        }

        public virtual int Count
        {
            get
            {
                return _count;
            }
            set
            {
                _count = value;
                base.RaisePropertyChanged(() => Count);
            }
        }

        /// <summary>
        /// Each read of the property creates a new command object; PushOrderToPos and
        /// SwitchToOffline behave the same way.
        /// </summary>
        public IMvxCommand AddCart => new MvxCommand(GoAddCart);

        public void GoAdminSignOut()
        {
			var nav = SmartResolver.GetInstance<IAdminNavigatior>();
			nav.ExitAdmin();
        }


        void GoAddCart()
        {
            SmartNavigator.Instance.Navigate<ScanCartViewModel>();
        }

        public void AddMultipleCarts()
        {
            SmartNavigator.Instance.Navigate<ScanMultipleCartsViewModel>();
        }

        public void PromptAdminLogin()
        {
            // The prompt returns the confirm flag and the typed text to AdminPromptResult.
            SmartPopup.Instance.PromptPassword(LanguageUtils
                                              .LocalizedString("enterPassword"),
                                              new AdminEnterPasswordSmartException(),
                                              AdminPromptResult);
        }

        public void AdminPromptResult(bool confirm, string text)
        {
            if (confirm)
            {
                // Passing true for both flags starts the sign-in chain at the V5 handler.
                ExecuteAdminSignInActionHandler(text, true, true);
            }
        }

        /// <summary>
        /// The sign-in is first tried with the V5 handler; on ServiceNotFound it retries with isV5
        /// passed as isV4 and false for V5, so a second ServiceNotFound falls to the older handler
        /// without V4, and a further ServiceNotFound ends the attempt.
        /// </summary>
        void ExecuteAdminSignInActionHandler(string pass, bool isV4, bool isV5)
        {
            Action<ActionHandlerOutcome> callbackAction = (outcome) =>
            {
                switch (outcome)
                {
                    case ActionHandlerOutcome.AdminSignInComplete:
                        var usr = GetUserLifecycleManager();
                        // Admins and supervisors must load store activities before entering admin,
                        // and the isV4 flag of the step that succeeded is passed on to that
                        // request; other users enter admin directly.
                        if (usr.IsAdmin() || usr.IsSupervisor())
                        { 
                            ExcecuteGetStoreActivetiesCommandHandler(isV4);
                        }
                        else
                        {
                            NavigateToAdmin();
                        }
                        break;
                    case ActionHandlerOutcome.ServiceNotFound:
                        // The same password is reused on each step down, so the user is not
                        // prompted again while older handlers are tried.
                        if (isV4 || isV5)
                            ExecuteAdminSignInActionHandler(pass, isV5, false);
                        break;
                    // Each rejection reopens the password prompt with its own error and the same
                    // AdminPromptResult, so the user can try again; outcomes not listed here are
                    // ignored.
                    case ActionHandlerOutcome.AdminNotExist:
                        SmartPopup.Instance.PromptPassword(LanguageUtils
                                                          .LocalizedString("enterPassword"),
                                                          new AdminWrongPasswordSmartException(),
                                                          AdminPromptResult);
                        break;
                    case ActionHandlerOutcome.AdminHasExprired:
                        SmartPopup.Instance.PromptPassword(LanguageUtils
                                                          .LocalizedString("enterPassword"),
                                                          new AdminExpiredSmartException(),
                                                          AdminPromptResult);
                        break;
                    case ActionHandlerOutcome.AdminDisabled:
                        SmartPopup.Instance.PromptPassword(LanguageUtils
                                                          .LocalizedString("enterPassword"),
                                                          new AdminDisabledSmartExcpetion(),
                                                          AdminPromptResult);
                        break;
                    case ActionHandlerOutcome.AdminNotAuthorized:
                        SmartPopup.Instance.PromptPassword(LanguageUtils
                                                          .LocalizedString("enterPassword"),
                            new AdminNotAuthorizedSmartException(),
                            AdminPromptResult);
                        break;
                }
            };

            // The V5 handler takes only the device id and the password, while the older handler
            // also takes the V4 flag.
            if(isV5)
            {
                var handler = SmartResolver.GetInstance<IAdminLoginActionHandler>();
                handler.initialize(DeviceUtils.getUuid(), pass);
                ExecuteActionHandlerAsync(handler, true, callbackAction);
            }
            else{
                var handler = SmartResolver.GetInstance<IBecomeAdminActionHandler>();
                handler.Initialize(DeviceUtils.getUuid(), pass, isV4);
                ExecuteActionHandlerAsync(handler, true, callbackAction);
            }
        }

        void ExcecuteGetStoreActivetiesCommandHandler(bool isV4)
        {
            var handler = SmartResolver.GetInstance<IGetStoreActivetiesActionHandler>();
            var lfm = SmartResolver.GetInstance<IUserLifecycleManager>();
            handler.Initialize((long)lfm.GetOpertorId(), false, isV4);
            ExecuteActionHandlerAsync(handler, true, getStoreActivitiesComplete);
        }

        void getStoreActivitiesComplete(ActionHandlerOutcome outcome)
        {
            // Only the single-store and multi-store results open admin; any other outcome switches
            // the user lifecycle to a null user.
            if(outcome == ActionHandlerOutcome.GetStoreActivitySingleStore || 
               outcome == ActionHandlerOutcome.GetStoreActivityMultiStore)
            {
                NavigateToAdmin();
            }
            else{
                GetUserLifecycleManager().SwitchUser(null);
            }
        }

        public void ReleaseOrder()
        {
            // The release runs only after the user confirms the dialog.
            SmartPopup.Instance.Confirm(new NewOrderSmartException(), null,
            (confirm) =>
            {
                if (confirm)
                {
                    executeReleaseOrderActionHandler();
                }
            });
        }

        protected virtual void ReleaseOrderFinished()
        {
            // An admin in edit mode has the edit state cleared and leaves edit mode; everyone else
            // gets the splash screen.
            if (GetUserLifecycleManager().IsAdmin() &&
               SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode)
            {
                SmartResolver.GetInstance<IEditModeModelInspector>().Clear();
                exitEditMode();
            }
            else
            {
                SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
            }
        }

        public IMvxCommand PushOrderToPos => new MvxCommand(() =>
        {
            // With no current order an alert is shown and no request is sent.
            if (GetSmartOrder() != null)
            {
                // The first push sends a null reason; an OverrideReasonRequired reply then opens
                // the reasons screen through validationOverrideCallback.
                ExecuteValidationOverrideActionHandler(validationOverrideCallback,
                                                      GetSmartOrder().id,
                                                      (long)GetUserLifecycleManager().GetOpertorId(),
                                                      null);
            }
            else
            {
                SmartPopup.Instance.Alert(new NoItemsInOrderSmartException());
            }
        });

        public void RateExperience()
        {
            SmartPopup.Instance.ShowRate(true, AddRatingXp);
        }

        public void AddRatingXp(double stars, string text)
        {
            ExecuteShoppingExperienceActionHandler(stars, text);
        }

        void ExecuteShoppingExperienceActionHandler(double stars, string text)
        {
            var handler = SmartResolver.GetInstance<IShoppingExperienceActionHandler>();

            // Needs a current order, because its id is read directly.
            handler.Initialize(stars, text, GetSmartOrder().id);

            // No callback is given, so the outcome is not acted on here.
            ExecuteActionHandlerAsync(handler, true, null);
        }

        protected void NavigateToAdmin()
        {
            var admin = SmartResolver.GetInstance<IAdminNavigatior>();
            admin.NavigateAsOperator();
        }

        public void editOwnedBags()
        {
            SmartResolver.GetInstance<IAdminNavigatior>().NavigateToEditOwnBags();
        }

        /// <summary>
        /// Recalculates the order and exit edit mode.
        /// </summary>
        public void recalculateOrderAndExitEditMode()
        {            
            // Recalculation runs only when edits were made and the last validation has at least
            // one data entry; when lastValidation is null, ?. gives null, the comparison is false,
            // and edit mode is left directly.
            if (SmartResolver.GetInstance<IEditModeModelInspector>().didMakeChanges() &&
                GetSmartOrder().validation.lastValidation?.validationData.Count>0)
            {
                recalculate();
            }
            else
            {
                exitEditMode();
            }
        }

        /// <summary>
        /// Exit edit mode.
        /// </summary>
        void exitEditMode()
        {
            removeOrderFromCache(GetSmartOrder().id);
            SmartResolver.GetInstance<IAdminNavigatior>().ExitEditOrderMode();
        }

        /// <summary>
        /// Recalculate.
        /// </summary>
        void recalculate()
        {
            // Returns without doing anything when there is no last validation, so the prompt is
            // never shown in that case.
            if(GetSmartOrder().validation.lastValidation == null)
            {
                return;
            }
            
            long orderId = GetSmartOrder().id;
            var validateHandler = SmartResolver.GetInstance<IOrderValidateActionHandler>();
            // The prompt is shown before validation and hidden in both the handler's own callback
            // and the final one; errors go to ReportError, and the final callback still leaves
            // edit mode.
            var prompt = SmartPopup.Instance.getRecalculatePrompt();
            prompt.show();
            validateHandler.Initialize(orderId, true, (outcome)=>
            {
                prompt.hide();
            },
            (smartException) =>
            {
                ReportError(smartException);
            });
            ExecuteActionHandlerAsync(validateHandler, true, (outcome) =>
            {
                prompt.hide();
                exitEditMode();
            });
        }

        /// <summary>
        /// Removes the order from cache.
        /// </summary>
        void removeOrderFromCache(long orderId)
        {
            // The cache key is the decimal text of the id; for example, order 1234 uses the key
            // "1234".
            SmartResolver.GetInstance<ICacher>().removeObjectForKey(orderId.ToString());
        }

        protected void ExecuteValidationOverrideActionHandler(Action<ActionHandlerOutcome> callback,
                                                             long orderId,
                                                             long operatorUserId,
                                                             ReasonType reason)
        {
            var handler = SmartResolver.GetInstance<IValidationOverrideActionHandler>();

            handler.Initialize(orderId, operatorUserId, reason);

            ExecuteActionHandlerAsync(handler, true, callback);
        }

        protected virtual void validationOverrideCallback(ActionHandlerOutcome outcome)
        {
            // Any other outcome shows nothing.
            if(outcome == ActionHandlerOutcome.OverrideReasonRequired)
            {
                SmartNavigator.Instance.Navigate<ValidationOverrideReasonsViewModel>();
            }
            else if(outcome == ActionHandlerOutcome.OrderPushedSuccesfully)
            {
                SmartPopup.Instance.Alert(new OrderPushedSuccessSmartException());
            }
            else if(outcome == ActionHandlerOutcome.UnapprovedInterventions)
            {
                var exception = new SmartException(SmartException.UnapprovedInterventionExcpetionCode,
                                                     ExceptionLevel.Approve);

                // The confirm button is relabeled; accepting goes through approveAction to the
                // intervention tab.
                exception.okText = LanguageUtils.LocalizedString("goToIntervention");

                SmartPopup.Instance.Confirm(exception, null, approveAction);
            }
        }

		protected void approveAction(bool confirm)
		{
			if (confirm)
			{
				GoToApproveIntervention();
			}
		}

        public IMvxCommand SwitchToOffline => new MvxCommand(() =>
        {
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            NewOrderSmartException newOrderException = new NewOrderSmartException();
            newOrderException.okText = LanguageUtils.LocalizedString("approve");


            SmartPopup.Instance.Confirm(newOrderException, null, async confirm =>
            {
                tcs.TrySetResult(confirm);
                if (confirm)
                {
                        
                    // In server mode with no order, the app switches to mock and finishes at once.
                    // With an order it releases the order first, and switches to mock only on
                    // success, through successCallback, before ReleaseOrderFinished.
                    if(!GetApplicationAttributes().isMock)
                    {
                        if (GetSmartOrder() == null)
                        {
                            switchToOfflineCallback();
                            ReleaseOrderFinished();
                        }
                        else
                        {
                            executeReleaseOrderActionHandler(switchToOfflineCallback);
                        }
                    }
                    else
                    {
                        // In mock mode the opposite happens: isMock is cleared, a server loader is
                        // registered as the IAsyncLoader singleton, the real service agent is
                        // registered, and the release finishes.
                        GetApplicationAttributes().isMock = false;
                        var sAsyncLoader = new ServerAsyncLoader();
                        SmartResolver.RegisterSingleton<IAsyncLoader>(sAsyncLoader);
                        var sServiceAgentSetup = SmartResolver.GetInstance<ISetupServiceAgent>();
                        sServiceAgentSetup.Register();
                        ReleaseOrderFinished();
                    }
                }
            });
        });

        public void NavigateToRetailDeepLink()
        {
            // The ?. skips navigation when the resolver returns null.
            SmartResolver.GetInstance<IRetailerDeepLinkNavigator>()?.navigateToRetailerApp();
        }

        void switchToOfflineCallback()
        {
            // The mock flag is set and the mock agent registered before the transaction state is
            // reset.
            GetApplicationAttributes().isMock = true;
            SmartResolver.GetInstance<ISetupServiceAgent>().RegisterMock();
            SmartResolver.GetInstance<ITransactionLifecycleManager>().Reset();
        }

        protected void GoToApproveIntervention()
        {
			// Clears the related inspectors and presets the order page to open on the Intervention
			// tab with a lookup before navigating there.
			SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>().Clear();
            SmartResolver.GetInstance<IEditModeModelInspector>().Clear();
            SmartResolver.GetInstance<IDepartmentsModelInspector>().Clear();
			var selectedOrderHeaderModelInspector = SmartResolver.GetInstance<ISelectedOrderHeaderModelInspector>();
            selectedOrderHeaderModelInspector.selectedTab = AdminOrderDetailsIndex.Intervention;
            selectedOrderHeaderModelInspector.shouldDoOrderLookup = true;
			SmartNavigator.Instance.Navigate<AdminOrderPageViewModel>();
        }

        protected void executeReleaseOrderActionHandler(Action successCallback = null, Action errorCallback = null)
        {
            var handler = SmartResolver.GetInstance<IReleaseOrderActionHandler>();
            handler.Initialize(GetSmartOrder().id, false);

            ExecuteActionHandlerAsync(handler, true, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    // successCallback runs before ReleaseOrderFinished, so when switching offline,
                    // mock mode is already active when the splash screen or the exit from edit
                    // mode happens.
                    successCallback?.Invoke();
                    ReleaseOrderFinished();
                }
                else
                {
                    errorCallback?.Invoke();
                }
            });
        }

        public virtual void ReOrderMenu(List<MenuComponent> newComponnents)
        {
            // Each section picks entries from the input in its own fixed order, ignoring the
            // input's order. For a non-operator with mock off, {Eula, History, Transaction} gives
            // [Transaction, Separator, History, Separator, Eula].
            var finalComponnents = new List<MenuComponent>();

            var section = createFirstSection(newComponnents);
            if (section.Count > 0)
            {
                finalComponnents.AddRange(section);
                finalComponnents.Add(MenuComponent.Separator);
            }

            section = createSecondSection(newComponnents);
            if (section.Count > 0)
            {
                finalComponnents.AddRange(section);
                finalComponnents.Add(MenuComponent.Separator);
            }

            section = createThirdSection(newComponnents);
            if (section.Count > 0)
            {
                finalComponnents.AddRange(section);
                finalComponnents.Add(MenuComponent.Separator);
            }

            // Every non-empty section appends a separator, so the last one is removed; empty
            // sections add nothing, so separators are never doubled.
            if (finalComponnents.Count > 0 && finalComponnents[finalComponnents.Count - 1] == MenuComponent.Separator)
                finalComponnents.RemoveAt(finalComponnents.Count - 1);

            setComponnents(finalComponnents);
        }

        protected void setComponnents(List<MenuComponent> componentList)
        {
            // This also removes one trailing separator for lists passed in directly, and it
            // modifies the list it is given.
            this.components = new List<MenuComponent>();
            if (componentList.Count > 0)
            {
                if (componentList[componentList.Count - 1] == MenuComponent.Separator)
                    componentList.RemoveAt(componentList.Count - 1);
                this.components.AddRange(componentList);
            }
        }

        List<MenuComponent> createFirstSection(List<MenuComponent> componnentList)
        {
            var finalSection = new List<MenuComponent>();

            if (componnentList.Contains(MenuComponent.Transaction)) 
                finalSection.Add(MenuComponent.Transaction);
            if (componnentList.Contains(MenuComponent.Cart))
                finalSection.Add(MenuComponent.Cart);

            var editModeModelInspector = SmartResolver.GetInstance<IEditModeModelInspector>();

            // EditOwnedBags appears only when own packages are configured and own-bags mode is not
            // already active.
            bool useOwnBags = this.GetAppConfiguration().userFlowConfiguration.useOwnPackages;
            var isOperator = this.GetUserLifecycleManager().GetUserType() == LifecycleUserType.Operator;
            var isInOwnBagsMode = editModeModelInspector.isEditOwnedBagsMode;

            if (componnentList.Contains(MenuComponent.EditOwnedBags) && useOwnBags && !isInOwnBagsMode)
                finalSection.Add(MenuComponent.EditOwnedBags);

            if (componnentList.Contains(MenuComponent.Items)) 
                finalSection.Add(MenuComponent.Items);

            // Operators never get Reset or NewOrder.
            if (!isOperator && componnentList.Contains(MenuComponent.Reset))
				finalSection.Add(MenuComponent.Reset);

            if (!isOperator && componnentList.Contains(MenuComponent.NewOrder)) 
                finalSection.Add(MenuComponent.NewOrder);

            if (componnentList.Contains(MenuComponent.PushOrder))
            {
                var isAdmin = this.GetUserLifecycleManager().IsAdmin();
                var smartOrder = this.GetSmartOrder();
                // PushOrder needs an admin and a current order with at least one cart.
                bool containsItems = smartOrder != null && smartOrder.carts.Count > 0;
                if (isAdmin && containsItems)
                    finalSection.Add(MenuComponent.PushOrder);
            }

            return finalSection;
        }

        List<MenuComponent> createSecondSection(List<MenuComponent> componnentList)
        {
            var supportsMultipleCurrencies = SmartResolver.GetInstance<IConfigurationFlag>().supportsMultipleCurrencies();
            var isOperator = this.GetUserLifecycleManager().GetUserType() == LifecycleUserType.Operator;
            var finalSection = new List<MenuComponent>();

            if (componnentList.Contains(MenuComponent.Language)) 
                finalSection.Add(MenuComponent.Language);
            // Currency needs multiple-currency support; History is hidden from operators.
            if (componnentList.Contains(MenuComponent.Currency) && supportsMultipleCurrencies) finalSection.Add(MenuComponent.Currency);
            if (!isOperator && componnentList.Contains(MenuComponent.History)) 
                finalSection.Add(MenuComponent.History);

            return finalSection;
        }

        List<MenuComponent> createThirdSection(List<MenuComponent> componnentList)
        {
            var finalSection = new List<MenuComponent>();

            if (componnentList.Contains(MenuComponent.Eula)) 
                finalSection.Add(MenuComponent.Eula);
            if (componnentList.Contains(MenuComponent.ExitEditMode)) 
                finalSection.Add(MenuComponent.ExitEditMode);
            if (componnentList.Contains(MenuComponent.RateExperience))
                finalSection.Add(MenuComponent.RateExperience);
            // The deep link appears only when a navigator can be resolved.
            if (componnentList.Contains(MenuComponent.RetailerDeepLink) &&
                SmartResolver.CanGetInstance<IRetailerDeepLinkNavigator>())
                finalSection.Add(MenuComponent.RetailerDeepLink);

            var isMockSupported = GetUnmutableAttributes().supportsMock;
            var isMock = GetApplicationAttributes().isMock;
            // Mock is added even when it is not in the input, whenever mock is supported or
            // active, so the third section is never empty in that case.
            if (isMockSupported || isMock)
                finalSection.Add(MenuComponent.Mock);

            return finalSection;
        }

        public virtual void Reload()
        {
            // Navigating to its own runtime type rebuilds this screen.
            SmartNavigator.Instance.Navigate(GetType());
        }

        /// <summary>
        /// No section method selects Feedback, so ReOrderMenu drops it from any of these lists.
        /// </summary>
        protected readonly List<MenuComponent> orderExistsComponents = new List<MenuComponent>()
        {
            MenuComponent.Transaction,
            MenuComponent.Cart,
            MenuComponent.Items,
            MenuComponent.Reset,
            MenuComponent.History,
            MenuComponent.Language,
            MenuComponent.Currency,
            MenuComponent.Feedback,
            MenuComponent.Eula,
            MenuComponent.RetailerDeepLink
        };

        protected readonly List<MenuComponent> noOrderComponents = new List<MenuComponent>()
        {
            MenuComponent.Transaction,
            MenuComponent.History,
            MenuComponent.Language,
            MenuComponent.Currency,
            MenuComponent.Feedback,
            MenuComponent.Eula,
            MenuComponent.RetailerDeepLink
        };

        protected readonly List<MenuComponent> checkoutComponets = new List<MenuComponent>()
        {
            MenuComponent.Transaction,
            MenuComponent.Items,
            MenuComponent.NewOrder,
            MenuComponent.Language,
            MenuComponent.Currency,
            MenuComponent.Feedback,
            MenuComponent.RateExperience,
            MenuComponent.Eula,
            MenuComponent.RetailerDeepLink
        };

        protected readonly List<MenuComponent> unApprovedInterventionComponents = new List<MenuComponent>()
        {
            MenuComponent.Transaction,
            MenuComponent.Items,
            MenuComponent.NewOrder,
            MenuComponent.Language,
            MenuComponent.Currency,
            MenuComponent.Feedback,
            MenuComponent.Eula
        };

        protected readonly List<MenuComponent> checkoutWithoutOrderComponnets = new List<MenuComponent>()
        {
            MenuComponent.Transaction,
            MenuComponent.NewOrder,
            MenuComponent.Language,
            MenuComponent.Currency,
            MenuComponent.Feedback,
            MenuComponent.RateExperience,
            MenuComponent.Eula
        };

        /// <summary>
        /// This list has no Language, Currency or History, so a menu built from it through
        /// ReOrderMenu has no second section.
        /// </summary>
        protected readonly List<MenuComponent> checkoutFailedComponnets = new List<MenuComponent>()
        {
            MenuComponent.Transaction,
            MenuComponent.Items,
            MenuComponent.Reset,
            MenuComponent.PushOrder,
            MenuComponent.Feedback,
            MenuComponent.Eula
        };

        /// <summary>
        /// ReOrderMenu ignores this Separator entry and inserts its own between sections.
        /// </summary>
        protected readonly List<MenuComponent> editModeComponents = new List<MenuComponent>()
        {
            MenuComponent.Transaction,
            MenuComponent.Cart,
            MenuComponent.EditOwnedBags,
            MenuComponent.Items,
            MenuComponent.Reset,
            MenuComponent.PushOrder,
            MenuComponent.Separator,
            MenuComponent.ExitEditMode
        };
    }
}
