/*
 * Drives start-up from the splash screen: sign in, load configuration, look up the device's
 * current order, then hand over to localization once sign-in and configuration have both
 * succeeded. Each stage runs an action handler through ExecuteActionHandlerAsync. On
 * ServiceNotFound, and for configuration also ServiceNotAcceptable, it falls back to an older
 * service version. Each callback first checks didCancelToken and, if it is set, clears it and
 * stops, so a cancel halts the chain at the next callback. Offline outcomes offer a retry. An EULA
 * mismatch shows the EULA and signs in again after approval. An out-of-date version offers an app
 * update.
 */
using System;
using System.Linq;
using MvvmCross.Commands;
using System.Threading.Tasks;

namespace Shared
{
    public class SplashScreenViewModel : BaseViewModel
    {
        /// <summary>
        /// Device uuid from the last signIn call, reused when MoveForward has to start sign-in
        /// again.
        /// </summary>
        private string uuid;        
        /// <summary>
        /// True while the EULA popup is open; reloadIfNeeded reshows the splash screen only in that
        /// case.
        /// </summary>
        private bool showingEula = false;
        /// <summary>
        /// didGetConfig and didSignIn must both be true before MoveForward hands over; nothing here
        /// resets them, so they keep their values across repeated sign-ins on this view model.
        /// </summary>
        private bool didGetConfig = false;
        private bool didSignIn = false;

        public ICheckAliveModelInspector checkAliveModelInspector { get; private set; }

        public override void OnViewStart()
        {
            base.OnViewStart();
            // Resolved on each view start, so the property is null until OnViewStart has run.
            checkAliveModelInspector = SmartResolver.GetInstance<ICheckAliveModelInspector>();
        }

        #region Commands
        public IMvxCommand GoSettings
        {
            get
            {
                // A new command instance is created on every get.
                return new MvxCommand(() => {
                    SmartNavigator.Instance.Navigate<SettingsViewModel>();

                });
            }
        }
        #endregion

        public void signIn(string uuid)
        {
            this.uuid = uuid;

            DeviceType deviceType = SmartResolver.GetInstance<IMobileDeviceProperties>().getDeviceType();
            SignInData data = new SignInData(DeviceUtils.getAppVersion(), uuid, deviceType);

            // Clears any earlier cancel so the new chain is not stopped by a leftover flag.
            didCancelToken = false;
            executeSignInActionHandler(data);
        }

        private void executeSignInActionHandler(SignInData data)
        {
            // Configuration is cleared before each sign-in attempt, the V3 fallback included, so
            // each attempt starts from empty configuration.
            AppConfiguration.Instance.CleanConfigurations();

            ISignInActionHandler actionHandler = SmartResolver.GetInstance<ISignInActionHandler>();
            actionHandler.Initialize(data);
            
            this.ExecuteActionHandlerAsync(actionHandler, true, (outcome) =>
            {
                if(didCancelToken)
                {
                    didCancelToken = false;
                    return;
                }

                // On ServiceNotFound the V3 sign-in handler is tried with the same data; its
                // outcome goes through the same signInCallback, and V3 has no further fallback.
                if (outcome == ActionHandlerOutcome.ServiceNotFound)
                {
                    executeSignInV3ActionHandler(data);
                    return;
                }

                signInCallback(outcome, data);
            });
        }

        private void executeSignInV3ActionHandler(SignInData data)
        {
            AppConfiguration.Instance.CleanConfigurations();

            ISignInV3ActionHandler actionHandler = SmartResolver.GetInstance<ISignInV3ActionHandler>();
            actionHandler.Initialize(data);

            this.ExecuteActionHandlerAsync(actionHandler, true, (outcome) =>
            {
                if (didCancelToken)
                {
                    didCancelToken = false;
                    return;
                }

                signInCallback(outcome, data);
            });
        }

        private void signInCallback(ActionHandlerOutcome outcome, SignInData data)
        {
            // Success marks sign-in as done and moves on to configuration; any outcome not listed
            // here, such as Failed or Unauthorized, ends the chain with nothing further.
            if (outcome == ActionHandlerOutcome.Success)
            {
                didSignIn = true;
                executeGetMobileConfigurationActionHandler();
            }
            else if (outcome == ActionHandlerOutcome.Offline)
            {
                // Retry reloads the whole splash screen through Reload rather than repeating only
                // the sign-in call.
                showNetworkError((confirm) =>
                {
                    if (confirm)
                    {
                        this.Reload();
                    }
                });
            }
            else if (outcome == ActionHandlerOutcome.IncompitbleEulaVersion)
            {
                showingEula = true;

                // UpdateEulaLanguageBtn is passed as the popup's language action. Confirming
                // approves the EULA for this uuid, and showingEula is cleared whether or not the
                // user confirmed.
                SmartPopup.Instance.ShowEula(true, this.UpdateEulaLanguageBtn, (confirm) =>
                {
                    if (confirm)
                    {
                        this.executeApproveEulaActionHandler(data.uuid);  
                    }

                    showingEula = false;
                });
            }
            else if (outcome == ActionHandlerOutcome.VersionOutOfDate)
            {
                // Built at Approve level so the popup asks for confirmation; confirming starts the
                // app update through IAppUpdater.
                SmartException exception = new SmartException(SmartException.IncompatibleClientVersionExceptionCode, ExceptionLevel.Approve);
                SmartPopup.Instance.Confirm(exception, null, (confirm) =>
                {
                    var taskSource = new TaskCompletionSource<bool>();
                    taskSource.TrySetResult(confirm);
                    if (confirm)
                    {
                        SmartResolver.GetInstance<IAppUpdater>().Update();
                    }
                });
            }
        }

        private void executeApproveEulaActionHandler(string uuid, bool oldEula = false)
        {
            // Created directly rather than resolved. On Success, signIn runs again with the same
            // uuid, which also resets didCancelToken.
            ApproveEulaV3ActionHandler actionHandler = new ApproveEulaV3ActionHandler();
            actionHandler.initialize(uuid);
    
            this.ExecuteActionHandlerAsync(actionHandler, true, (outcome) =>
            {
                if (didCancelToken)
                {
                    didCancelToken = false;
                    return;
                }

                if (outcome == ActionHandlerOutcome.Success)
                {
                    this.signIn(uuid);
                }
            });
        }

        private void executeGetMobileConfigurationActionHandler()
        {
            IMobileConfigurationActionHandler handler = SmartResolver.GetInstance<IMobileConfigurationActionHandler>();
            handler.initialize();

            this.ExecuteActionHandlerAsync(handler, true, (outcome) =>
            {
                if (didCancelToken)
                {
                    didCancelToken = false;
                    return;
                }

                // Configuration falls back in three steps: mobile configuration, then app
                // configuration, then app configuration V1. V1 has no further fallback and passes
                // any outcome to getAppConfigCallback.
                if (outcome == ActionHandlerOutcome.ServiceNotFound || outcome == ActionHandlerOutcome.ServiceNotAcceptable)
                {
                    executeGetAppConfigurationActionHandler();
                    return;
                }

                getAppConfigCallback(outcome);
            });
        }

        private void executeGetAppConfigurationActionHandler()
        {
            IAppConfigurationActionHandler handler = SmartResolver.GetInstance<IAppConfigurationActionHandler>();
            handler.initialize();

            this.ExecuteActionHandlerAsync(handler, true, (outcome) =>
            {
                if (didCancelToken)
                {
                    didCancelToken = false;
                    return;
                }

                if (outcome == ActionHandlerOutcome.ServiceNotFound || outcome == ActionHandlerOutcome.ServiceNotAcceptable)
                {
                    executeGetAppConfigurationV1ActionHandler();
                    return;
                }

                getAppConfigCallback(outcome);
            });
        }

        private void executeGetAppConfigurationV1ActionHandler()
        {
            IAppConfigurationV1ActionHandler handler = SmartResolver.GetInstance<IAppConfigurationV1ActionHandler>();
            handler.initialize();

            this.ExecuteActionHandlerAsync(handler, true, (outcome) =>
            {
                if (didCancelToken)
                {
                    didCancelToken = false;
                    return;
                }

                getAppConfigCallback(outcome);
            });
        }

        /// <summary>
        /// On success, pub/sub is connected. Then either the order lookup is skipped once, with the
        /// flag cleared so the next start does look up, or the order is looked up for this device
        /// id. Outcomes other than Success and Offline end the chain.
        /// </summary>
        private void getAppConfigCallback(ActionHandlerOutcome outcome)
        {
            if (outcome == ActionHandlerOutcome.Success)
            {
                didGetConfig = true;
                connectPubSub();

                ApplicationAttributes applicationAttributes = GetApplicationAttributes();
                if (applicationAttributes.shouldSkipOrderLookup)
                {
                    applicationAttributes.shouldSkipOrderLookup = false;
                    MoveForward();
                }
                else
                {
                    ExecuteOrderLookupActionHandler((long)DeviceUtils.getId());
                }
            }
            else if (outcome == ActionHandlerOutcome.Offline)
            {
                // A retry after an offline configuration outcome restarts at the app configuration
                // handler, not at the mobile configuration one.
                showNetworkError((confirm) =>
                {
                    if (confirm)
                    {
                        executeGetAppConfigurationActionHandler();
                    }
                });
            }
        }

        private void connectPubSub()
        {
            // Connects only when the configuration has a pub/sub host; a missing section or host
            // disconnects instead.
            if (GetAppConfiguration().pubSubConfiguration?.host != null)
            {
                PubSubConnector.Instance.connect(DeviceUtils.getUuid());
            }
            else
            {
                PubSubConnector.Instance.disconnect();
            }
        }

        private void ExecuteOrderLookupActionHandler(long deviceId)
        {
            // No order id is given, so the lookup goes by device id alone.
            ExecuteOrderlookupActionHandler(null, deviceId, true, orderLookupCallback, true);
        }

        private void orderLookupCallback(ActionHandlerOutcome outcome)
        {
            if (didCancelToken)
            {
                didCancelToken = false;
                return;
            }

            // Both found and no-order count as finished; any other outcome stops here. MoveForward
            // is run on the main thread.
            if (outcome == ActionHandlerOutcome.OrderLookupComplete || outcome == ActionHandlerOutcome.OrderLookupNoOrder)
            {
                InvokeOnMainThread(() =>
                {
                    MoveForward();
                });
            }
        }

        private void MoveForward()
        {
            // The charger listener is notified before the cancel check, so it runs even when the
            // chain then stops.
            SmartResolver.GetInstance<IChargerListener>()?.ReleasedFinished();

            if (didCancelToken)
			{
				Console.WriteLine("Mivalin - SplashScreen - does not move foreward, token cancelled");
				didCancelToken = false;
				return;
			}

            // Hands over only when both flags are set; otherwise it signs in again with the stored
            // uuid, which repeats the whole chain.
            if (didGetConfig && didSignIn)
            {
                SmartLogger.log(GetType().Name, "Sign in moving foreward - appUserId - " + DeviceUtils.getId().ToString());
                // ExecuteActionHandlerAsync is passed as a delegate so the localization utility
                // can run further handlers through this view model.
                SmartResolver.GetInstance<ILocalizationUtil>().SignInCompleted(ExecuteActionHandlerAsync);
            }
            else
            {
                SmartLogger.log(GetType().Name, "Did not sign in or did not got config, sign in again");
                signIn(uuid);
            }
        }

        #region ILocalizationNotificationReceiver
        public void UpdateEulaLanguageBtn()
        {
            Language[] languages = SmartResolver.GetInstance<IConfigurationFlag>().LanguagesShort();
            // Toggles between the first and last short languages: with [A, B], a current code of A
            // selects B, and any other code selects A. The splash screen is then shown again.
            LanguageUtils.SetLanguage(LanguageUtils.GetLanguage().code == languages.First().code ? languages.Last().code : languages.First().code);
            SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
        }
        #endregion

        protected virtual void Reload()
        {
            SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
        }

        public void reloadIfNeeded()
        {
            // Clearing customer card data and canceling pending service calls happen on every
            // call, before the EULA check.
            SmartResolver.GetInstance<ICustomerCardDataModelInspector>()?.clear();
            requestCancelService();
            // The splash screen is reshown only while the EULA popup is open.
            if (!showingEula)
                return;

            SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
        }

        private void showNetworkError(Action<bool> callback)
        {
            // Retry popup whose OK text is the localized tryAgain string; the user's choice goes
            // to callback, which is skipped when null.
            NetworkTryAgainSmartException exception = new NetworkTryAgainSmartException();
            exception.okText = LanguageUtils.LocalizedString("tryAgain");
            SmartPopup.Instance.Confirm(exception, null, (confirm) => 
            {
                callback?.Invoke(confirm);
            });
        }
    }
}
