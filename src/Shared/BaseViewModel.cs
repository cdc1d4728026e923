/*
 * Base view model for MvvmCross screens. It resolves lifecycle managers through SmartResolver,
 * logs view lifecycle hooks, and saves and restores a static offline flag through an attributes
 * mediator. Action handlers run through one static executer shared by every instance. Start or
 * OnViewCreate must create that executer before anything is run or cancelled. An Unauthorized
 * outcome triggers a token refresh and one retry, order lookup falls back to a V1 handler, and
 * server warnings decoded from JSON are routed to popups by severity.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace Shared
{
    public class BaseViewModel : MvxViewModel
    {

        /// <summary>
        /// Key under which the static offline flag is written and read by the attributes methods
        /// below.
        /// </summary>
        static readonly string LAST_OPERATION_OFFLINE_ATTR = "lastOperationOffline";
        /// <summary>
        /// These managers are resolved once, by field initializers when the instance is
        /// constructed, and the getters at the end of the class return or query them.
        /// </summary>
        private IApplicationLifecycleManager applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
        private IUserLifecycleManager userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();


        public int SecondsForTimeoutException = 15;
        protected bool didCancelToken = false;
        private bool _isLoading = false;
        /// <summary>
        /// May stay null; both cancellation paths check for null before cancelling.
        /// </summary>
        public List<CancellationTokenSource> cancelSrcs { get; set; }
        /// <summary>
        /// Static, so the flag is shared by all view models, and restoring it on any instance
        /// changes it for every instance.
        /// </summary>
        public static bool lastOperationOffline = false;
        /// <summary>
        /// The setter stores the value only when it differs from the current one.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (value == _isLoading)
                    return;
                _isLoading = value;
            }
        }

        /// <summary>
        /// Reads and writes the same backing field as IsLoading.
        /// </summary>
        public bool IsLoadingByException
        {
            get => _isLoading;
            set
            {
                if (value == _isLoading)
                    return;
                _isLoading = value;
                IsLoading = value;
            }
        }

        /// <summary>
        /// Static, so a single executer serves every view model instance.
        /// </summary>
        private static ActionHandlerExecuter actionHandlerExecuter;

        public sealed override void Start()
        {
            base.Start();
            // Runs on each Start and replaces the executer that other instances are also using.
            actionHandlerExecuter = new ActionHandlerExecuter();
        }

        public virtual void OnViewCreate()
        {
            SmartLogger.log(GetType().Name, "ViewModelLifecycle - OnViewCreate");
            // Covers view models whose Start has not run yet, so that later executions and
            // cancellations have an executer.
            if (actionHandlerExecuter == null)
            {
                actionHandlerExecuter = new ActionHandlerExecuter();
            }
        }

        public virtual void OnViewStart()
        {
            SmartLogger.log(GetType().Name, "ViewModelLifecycle - OnViewStart");
        }

        public virtual void OnViewResume()
        {
            SmartLogger.log(GetType().Name, "ViewModelLifecycle - OnViewResume");
        }

        public virtual void OnViewPause()
        {
            SmartLogger.log(GetType().Name, "ViewModelLifecycle - OnViewPause");
        }

        public virtual void OnViewStop()
        {
            SmartLogger.log(GetType().Name, "ViewModelLifecycle - OnViewStop");
        }

        public virtual void OnViewDestroy()
        {
            SmartLogger.log(GetType().Name, "ViewModelLifecycle - OnViewDestroy");
        }

        /// <summary>
        /// These sealed overrides only forward to the base class, so subclasses cannot override the
        /// MvvmCross callbacks, and the virtual On* methods are the hooks left open to them.
        /// </summary>
        public sealed override void ViewAppeared()
        {
            base.ViewAppeared();
        }

        public sealed override void ViewAppearing()
        {
            base.ViewAppearing();
        }

        public sealed override void ViewCreated()
        {
            base.ViewCreated();
        }

        public sealed override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
        }

        public sealed override void ViewDisappeared()
        {
            base.ViewDisappeared();
        }

        public sealed override void ViewDisappearing()
        {
            base.ViewDisappearing();
        }

        public virtual void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            viewModelAttributesMediator.PutBoolean(LAST_OPERATION_OFFLINE_ATTR, lastOperationOffline);
        }

        /// <summary>
        /// Falls back to false when the mediator has no value stored under the key.
        /// </summary>
        public virtual void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            lastOperationOffline = viewModelAttributesMediator.GetBoolean(LAST_OPERATION_OFFLINE_ATTR, false);
        }


        /// <summary>
        /// Clears the in-process flag on the shared executer when one exists, then passes only the
        /// exception on to ReportError.
        /// </summary>
        public virtual void BaseReportError(SmartException exception, string url, object obj, Action<byte[], bool> responseStreamHandler, Boolean silent = false)
        {
            if (actionHandlerExecuter != null)
                actionHandlerExecuter.isInProcess = false;
            ReportError(exception);
        }

        /// <summary>
        /// Recurses down the InnerException chain and returns the innermost exception, or the
        /// argument itself when it has no inner exception.
        /// </summary>
        protected Exception getInnerException(Exception exception)
        {
            if (exception.InnerException == null)
                return exception;
            else
                return getInnerException(exception.InnerException);
        }

        /// <summary>
        /// The base version reads the level and does nothing further, so reporting behaviour comes
        /// from overrides.
        /// </summary>
        public virtual void ReportError(SmartException exception)
        {
            var level = exception.level;
        }

        public async Task<Boolean> GeneralAsyncLoad(String url, Action<byte[], bool> responseStreamHandler, Boolean silent = false, Action<byte[], bool> errorStreamHandler = null)
        {
            return await GeneralAsyncLoad(url, null, responseStreamHandler, silent, errorStreamHandler);
        }


        public async Task<Boolean> GeneralAsyncLoad(String url, object obj, Action<byte[], bool> responseStreamHandler, Boolean silent = false, Action<byte[], bool> errorStreamHandler = null)
        {
            // Resolves the loader on every call and passes this view model along with the request
            // arguments.
            return await SmartResolver.GetInstance<IAsyncLoader>().GeneralAsyncLoad(this, url, obj, responseStreamHandler, silent, errorStreamHandler);
        }

        /// <summary>
        /// Any exception while reading the device id or the active order id, for example when there
        /// is no order, counts as an inactive user. The method then shows the splash screen and
        /// returns false; it returns true only when both reads succeed.
        /// </summary>
        protected bool CheckAppUserIsActive(string viewModel)
        {
            try
            {
                Console.WriteLine(viewModel + ": AppUser id- " + DeviceUtils.getId());
                Console.WriteLine(viewModel + ": ActiveOrder id- " + GetSmartOrder().id);
                return true;
            }
            catch
            {
                Console.WriteLine("App user in " + viewModel + " is null\nGoing to splash screen");
                SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
                return false;
            }
        }

        /// <summary>
        /// Cancels every registered token source and then asks the executer to cancel through the
        /// same callback. The static executer must already exist here.
        /// </summary>
        protected void requestCancelService()
        {
            if (cancelSrcs != null)
                cancelSrcs.ForEach(cancelToken);

            actionHandlerExecuter.requestCancel(cancelToken);
        }

        /// <summary>
        /// Marks that a cancellation happened; nothing in this class clears the flag again.
        /// </summary>
        public void cancelToken(CancellationTokenSource s)
        {
            s.Cancel();
            didCancelToken = true;
        }

        /// <summary>
        /// Decodes the bytes as UTF-8 JSON into a BaseResponse, wraps it in a SmartException and
        /// returns ReportWarning's result.
        /// </summary>
        public Boolean BaseReportWarning(Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, byte[] byteContent, Boolean silent)
        {
            var content = System.Text.Encoding.UTF8.GetString(byteContent);
            var smartException = DeserializeSmartExceptionFromHeaderResponse(content);
            return ReportWarning(smartException, responseStreamHandler, errorStreamHandler, byteContent, silent);
        }

        /// <summary>
        /// Returns false for Error and Approve and true for Warning, Info and any unlisted level.
        /// For Warning and Info the handler runs in the alert's callback. For Approve the method
        /// returns false at once, and the response handler runs later only if the user confirms;
        /// otherwise the error handler runs.
        /// </summary>
        protected virtual Boolean ReportWarning(SmartException smartException, Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, byte[] byteContent, Boolean silent)
        {
            switch (smartException.level)
            {
                case ExceptionLevel.Error:
                    SmartPopup.Instance.Alert(smartException);
                    return false;
                case ExceptionLevel.Warning:
                case ExceptionLevel.Info:
                    SmartPopup.Instance.Alert(smartException, null, () =>
                    {
                        if (responseStreamHandler != null)
                            responseStreamHandler.Invoke(byteContent, silent);
                        // Records that this code was acknowledged by storing true under the
                        // exception code rendered as a string.
                        AppManager.instance.AddObjectToAdditionalAttributes($"{smartException.code}", true);
                    });
                    break;
                case ExceptionLevel.Approve:
                    SmartPopup.Instance.Confirm(smartException, null, new Action<bool>((confirm) =>
                    {
                        if (confirm)
                        {
                            responseStreamHandler.Invoke(byteContent, silent);
                            AppManager.instance.AddObjectToAdditionalAttributes($"{smartException.code}", true);
                        }
                        else if (errorStreamHandler != null)
                            errorStreamHandler.Invoke(byteContent, silent);
                    }));
                    return false;
            }
            return true;
        }

        SmartException DeserializeSmartExceptionFromHeaderResponse(String content)
        {
            return new SmartException(JsonConvert.DeserializeObject<BaseResponse>(content));
        }

        /// <summary>
        /// The signature lets it be attached as an event handler. It cancels the token sources over
        /// a ToArray copy, so changes to the list during cancellation do not disturb the loop. On
        /// the splash view model it stops there; on any other view model it goes to release.
        /// </summary>
        public void ReturnToSplash(object sender, System.EventArgs e)
        {
            Console.WriteLine("Mivalin - ReturnToSplash - on " + this);
            if (cancelSrcs != null)
            {
                foreach (CancellationTokenSource s in cancelSrcs.ToArray())
                    cancelToken(s);
            }
            if (this is SplashScreenViewModel)
                return;

            SmartResolver.GetInstance<IReleaseOrder>().goToRelease();
        }

        /// <summary>
        /// The public entry point allows one token refresh and retry after an Unauthorized outcome.
        /// </summary>
        protected void ExecuteActionHandlerAsync(IActionHandlerBase actionHandler, bool showHud = true, Action<ActionHandlerOutcome> completion = null)
        {
            ExecuteActionHandlerAsync(actionHandler, showHud, completion, true);
        }

        /// <summary>
        /// Sets IsLoading and optionally shows the HUD. The executer's outcome callback then clears
        /// both, and either refreshes and retries with refreshOnUnauthorized false, which allows at
        /// most one retry, or hands the outcome to completion. When ExecuteAsync returns false, the
        /// HUD is hidden here as well.
        /// </summary>
        private async void ExecuteActionHandlerAsync(IActionHandlerBase actionHandler, bool showHud, Action<ActionHandlerOutcome> completion, bool refreshOnUnauthorized)
        {
            IsLoading = true;

            if (showHud)
                HUD.Instance.Show("");

            if (!await actionHandlerExecuter.ExecuteAsync(actionHandler, (outcome) =>
            {
                IsLoading = false;
                HUD.Instance.Hide();

                if (outcome == ActionHandlerOutcome.Unauthorized && refreshOnUnauthorized)
                {
                    refreshToken(() =>
                    {
                        ExecuteActionHandlerAsync(actionHandler, showHud, completion, false);
                    }, showHud);
                }
                else
                    completion?.Invoke(outcome);
            })) HUD.Instance.Hide();
        }

        protected void SilentExecuteActionHandlerAsync(IActionHandlerBase actionHandler, Action<ActionHandlerOutcome> completion = null)
        {
            SilentExecuteActionHandlerAsync(actionHandler, completion, true);
        }

        /// <summary>
        /// Works like the HUD variant but leaves IsLoading and the HUD untouched, and its token
        /// refresh also runs without a HUD.
        /// </summary>
        private async void SilentExecuteActionHandlerAsync(IActionHandlerBase actionHandler, Action<ActionHandlerOutcome> completion, bool refreshOnUnauthorized)
        {
            await actionHandlerExecuter.SilentExecuteAsync(actionHandler, (outcome) =>
            {

                if (outcome == ActionHandlerOutcome.Unauthorized && refreshOnUnauthorized)
                {
                    refreshToken(() =>
                    {
                        SilentExecuteActionHandlerAsync(actionHandler, completion, false);
                    }, false);
                }
                else
                    completion?.Invoke(outcome);
            });
        }

        private void refreshToken(Action callback, bool showHud)
        {
            var refreshTokenActionHandler = SmartResolver.GetInstance<IRefreshTokenActionHandler>();
            // The refresh handler is initialized with the device UUID before it runs.
            refreshTokenActionHandler.Initialize(DeviceUtils.getUuid());
            // The callback runs whatever the refresh outcome is, so the original action is always
            // retried once after a refresh attempt; if the retry returns Unauthorized again,
            // that outcome is passed to the caller's completion.
            ExecuteActionHandlerAsync(refreshTokenActionHandler, showHud, (outcome) =>
            {
                callback?.Invoke();
            }, false);
        }

        /// <summary>
        /// Looks up by order id only, with no device id and without basket calculation. The
        /// callback runs for every outcome, and the outcome is discarded.
        /// </summary>
        public void ExecuteOrderlookupForOrderRefresh(SmartOrder order, Action callback, Boolean showHud = false)
        {
            ExecuteOrderlookupActionHandler(order.id, null, showHud, (outcome) =>
            {
                callback.Invoke();
            }, false);
        }

        /// <summary>
        /// Looks up by device id, without a HUD and with the default basket calculation after
        /// completion.
        /// </summary>
        public void ExecuteOrderlookupActionHandler(Action callback)
        {
            ExecuteOrderlookupActionHandler(null, DeviceUtils.getId(), false, (outcome) =>
            {
                callback.Invoke();
            });
        }

        /// <summary>
        /// ServiceNotFound switches to the V1 handler with the same arguments and callback. Any
        /// other outcome goes to the callback first, and then, if the outcome is
        /// OrderLookupComplete and the flag is set, basket calculation starts.
        /// </summary>
        public void ExecuteOrderlookupActionHandler(long? orderId, long? deviceId, bool showHud, Action<ActionHandlerOutcome> callback, bool executeBasketCalculation = true)
        {
            var orderLookupActionHandler = SmartResolver.GetInstance<IOrderLookupActionHandler>();
            orderLookupActionHandler.Initialize(orderId, deviceId);
            ExecuteActionHandlerAsync(orderLookupActionHandler, showHud, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.ServiceNotFound)
                    ExecuteOrderLookupV1ActionHandler(orderId, deviceId, showHud, callback);
                else
                {
                    callback.Invoke(outcome);
                    if (executeBasketCalculation && outcome == ActionHandlerOutcome.OrderLookupComplete)
                        executeBasketCalculationActionHandler();
                }
            });
        }

        /// <summary>
        /// Used only as the fallback from the lookup above. It triggers basket calculation whenever
        /// the lookup completes.
        /// </summary>
        void ExecuteOrderLookupV1ActionHandler(long? orderId, long? deviceId, bool showHud, Action<ActionHandlerOutcome> callback)
        {
            var orderLookupActionHandler = SmartResolver.GetInstance<IOrderLookupV1ActionHandler>();
            orderLookupActionHandler.Initialize(orderId, deviceId);
            ExecuteActionHandlerAsync(orderLookupActionHandler, showHud, (outcome) =>
            {
                callback.Invoke(outcome);
                if (outcome == ActionHandlerOutcome.OrderLookupComplete)
                    executeBasketCalculationActionHandler();
            });
        }

        /// <summary>
        /// Returns early when no IBasketCalculation resolves or none is needed. Otherwise it clears
        /// ClickedOnCheckout and lets the handler run through SilentExecuteActionHandlerAsync, so
        /// no HUD is shown.
        /// </summary>
        protected virtual void executeBasketCalculationActionHandler()
        {
            var handler = SmartResolver.GetInstance<IBasketCalculation>();
            if (handler == null || !handler.NeedsBasketCalculation()) return;

            if (handler != null) handler.ClickedOnCheckout = false;
            if (handler != null) handler.Execute(SilentExecuteActionHandlerAsync, null, false);
        }

        public IUserLifecycleManager GetUserLifecycleManager()
        {
            return userLifecycleManager;
        }

        /// <summary>
        /// Delegates to the transaction manager resolved when this instance was constructed.
        /// </summary>
        public SmartOrder GetSmartOrder()
        {
            return transactionLifecycleManager.GetSmartOrder();
        }

        /// <summary>
        /// This and the next two getters delegate to the application lifecycle manager resolved at
        /// construction.
        /// </summary>
        public SmartAppConfiguration GetAppConfiguration()
        {
            return applicationLifecycleManager.GetAppConfiguration();
        }

        public UnmutableAttributes GetUnmutableAttributes()
        {
            return applicationLifecycleManager.GetUnmutableAttributes();
        }

        public ApplicationAttributes GetApplicationAttributes()
        {
            return applicationLifecycleManager.GetApplicationAttributes();
        }
    }
}
