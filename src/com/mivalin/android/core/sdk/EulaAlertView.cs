/*
 * Shows the end-user licence agreement in a web view inside a dialog, with a title and one button
 * that either approves or closes. show resolves the activity, reads the supported languages and
 * posts handleDialog to the UI thread. handleDialog builds the views and the dialog and starts
 * loading the page, but the dialog appears only after the web view delegate reports that loading
 * has finished. The completion receives whether the button was pressed before dismissal, and the
 * optional language switch flips between the first and last supported languages.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.Constraints;
using Android.Support.V4.Content.Res;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Util;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class EulaAlertView : Java.Lang.Object, RadioGroup.IOnCheckedChangeListener
    {
        TextView titleTextView;
        Button approveButton;
        Activity activity;
        SafeClickImposer safeClickImposer;
        View contentView;
        AlertDialog? dialog;
        Action onToggleChanged;
        WebView eulaWebView;
        bool approved;
        bool needsToApprove;

        public void show(bool needsToApprove, Action onToggleChanged, Action<bool> completion)
        {
            // The progress HUD is shown at once and hidden in eulaLoadingFinished, which only the
            // web view load triggers, or hidden here when no usable activity is available.
            HUD.Instance.Show("");

            activity = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            if (activity == null || activity.IsFinishing)
            {
                HUD.Instance.Hide();
                return;
            }

            // Later code calls First and Last on this array, so it must hold at least one
            // language.
            languages = SmartResolver.GetInstance<IConfigurationFlag>().LanguagesShort();

            this.onToggleChanged = onToggleChanged;
            this.needsToApprove = needsToApprove;

            activity.RunOnUiThread(() => handleDialog(completion));
        }

        /// <summary>
        /// Falls back to a fixed English entry when the app language is not among the supported
        /// ones.
        /// </summary>
        Language getCurrentLanguage()
        {
            Language currentLanguage = LanguageUtils.GetLanguage();
            if(!languages.Contains(currentLanguage)){
                currentLanguage = new Language("en", "English", "English");
            }
            return currentLanguage;
        }

        void handleDialog(Action<bool> completion)
        {
            var layoutResourceId = Resource.Layout.eula_read_only;
            contentView = activity.LayoutInflater.Inflate(layoutResourceId, null);
            safeClickImposer = new SafeClickImposer();

            titleTextView = contentView.FindViewById<TextView>(Resource.Id.eulaTitle);
            approveButton = contentView.FindViewById<Button>(Resource.Id.eulaCloseBtn);
            if(needsToApprove){
                approveButton.Text = LanguageUtils.LocalizedString("eulaApproveBtn");
            }

            // Sized before the dialog exists, from the activity window's visible frame.
            setWebViewHeight();

            var configurationFlag = SmartResolver.GetInstance<IConfigurationFlag>();

            // bool.Parse accepts only true or false, ignoring case and surrounding spaces, and
            // throws for anything else.
            var shouldChangeEulaLanguage = bool.Parse(LanguageUtils.LocalizedString("shouldChangeEulaLanguage"));

            // Created before the button handler and the dismiss listener, since both use it.
            dialog = VersionCheck.GetBuilder(activity);
            safeClickImposer.Impose(approveButton, () =>
            {
                approved = true;
                dialog.Dismiss();
            });

            // Completion fires on every dismissal and reports approved, which only the button
            // sets, so any other way of closing reports false.
            dialog.SetOnDismissListener(new DialogOnDismissListener(() =>
            {
                completion?.Invoke(approved);
            }));

            // Must run before setEulaTexts, which loads the page into the web view found here; it
            // also registers the load-finished callback that shows the dialog.
            setEulaWebView(configurationFlag);

            Language currentLanguage = getCurrentLanguage();
            if (shouldChangeEulaLanguage)
            {
                var switchView = contentView.FindViewById<SmartTextToggleButton>(Resource.Id.chkState);
                switchView.TextOn = languages.First().code;
                switchView.TextOff = languages.Last().code;
                switchView.Visibility = ViewStates.Visible;

                // The switch is checked when the current language is the first supported one;
                // setEulaTexts then gets false and loads that first language, and otherwise it
                // loads the last.
                switchView.Checked = currentLanguage == languages.First();
                setEulaTexts(!switchView.Checked);
                switchView.SetOnCheckedChangeListener(this);
            } else {
                // Without the switch the same rule applies: any language other than the first
                // loads the last language's page with the fixed English labels.
                setEulaTexts(currentLanguage != languages.First());
            }
        }

        private Language[] languages;
        private void setEulaWebView(IConfigurationFlag configurationFlag) {
            eulaWebView = contentView.FindViewById<WebView>(Resource.Id.eulaReadOnlyWebView);
            var currentLanguage = getCurrentLanguage();
            var eulaUrl = configurationFlag.getEulaUrl(currentLanguage.code);
            var webBrowserDelegate = SmartResolver.GetInstance<IEulaWebBrowserDelegate>();
            webBrowserDelegate.Initialize(eulaUrl, () => 
            {
                activity.RunOnUiThread(eulaLoadingFinished);
            });
            eulaWebView.SetWebViewClient(new SmartWebViewClient(webBrowserDelegate));
            eulaWebView.SetOnLongClickListener(new OnLongClickListener(() =>
            {
                return !webBrowserDelegate.enableLongClick();
            }));
        }

        /// <summary>
        /// true selects the last supported language with fixed English labels, and false selects
        /// the first with the localized base-language strings. The delegate is set up again with
        /// the new address, without a finish callback, before the page loads.
        /// </summary>
        private void setEulaTexts(bool english) {
            string eulaTitle;
            string buttonTitle;
            
            if(english) {
                eulaTitle = "EULA";
                if(needsToApprove) {
                    buttonTitle = "Approve";
                } else {
                    buttonTitle = "Close";
                }
            } else {
                eulaTitle = LanguageUtils.LocalizedString("baseLangEula");
                if(needsToApprove) {
                    buttonTitle = LanguageUtils.LocalizedString("baseLangApprove");
                } else {
                    buttonTitle = LanguageUtils.LocalizedString("baseLangClose");
                }
                var exit = LanguageUtils.LocalizedString("baseLangExit");
            }

            titleTextView.Text = eulaTitle;
            // Titles of eight or more characters shrink by 1 dip for each extra character: 8
            // characters give 20 dip and 11 give 17 dip. Shorter titles, such as EULA, use the
            // dimension resource in pixels.
            if (titleTextView.Text.Length >= 8)
            {
                titleTextView.SetTextSize(ComplexUnitType.Dip, 20 - (titleTextView.Text.Length - 8));
            } else {
                titleTextView.SetTextSize(ComplexUnitType.Px, activity.Resources.GetDimensionPixelSize(Resource.Dimension.eulaTitleTextSize));
            }

            approveButton.Text = buttonTitle;

            var configurationFlag = SmartResolver.GetInstance<IConfigurationFlag>();
            var language = english ? languages.Last() : languages.First();
            var url = configurationFlag.getEulaUrl(language.code);
            var webBrowserDelegate = SmartResolver.GetInstance<IEulaWebBrowserDelegate>();
            webBrowserDelegate.Initialize(url);
            eulaWebView.LoadUrl(url);
        }

        /// <summary>
        /// Runs on the UI thread after each finished load; the HUD is hidden every time, but the
        /// dialog is built and shown only when it is not already showing.
        /// </summary>
        void eulaLoadingFinished()
        {
            HUD.Instance.Hide();
            if (dialog.IsShowing) {return;}

            if(dialog == null) {
                dialog = VersionCheck.GetBuilder(activity);
            }
            try
            {
                dialog.SetView(contentView);
                dialog.SetCanceledOnTouchOutside(false);
                contentView.LayoutDirection = LayoutDirection.Locale;

                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

                dialog.Show();
            }
            catch
            {
                // When showing throws, the same method is posted to the UI thread again after 500
                // ms, and this repeats until a call succeeds or finds the dialog already showing.
                Task.Delay(500).ContinueWith(t =>
                {
                    if (t.IsCanceled) { return; }

                    activity.RunOnUiThread(eulaLoadingFinished);
                });

                return;
            }
        }

        /// <summary>
        /// Example: a visible frame 2000 px high gives a maxHeight of 1800 px; with a 200 px top,
        /// 150 px of buttons and 58 dp converting to, say, 174 px, the web view container gets 1276
        /// px.
        /// </summary>
        void setWebViewHeight()
        {
            Rect displayRectangle = new Rect();
            activity.Window.DecorView.GetWindowVisibleDisplayFrame(displayRectangle);

            // Dimensions are read in pixels, like the other terms.
            float titleTopHeightPixels = activity.Resources.GetDimension(Resource.Dimension.eulaTopHeight);
            float bottomButtonsHeightPixels = activity.Resources.GetDimension(Resource.Dimension.eulaBottomButtonsHeight);
            float maxHeight = displayRectangle.Height() * 0.9f;
            float webViewHeightPixels = maxHeight - titleTopHeightPixels - bottomButtonsHeightPixels - DpiToPixelConverter.Convert(58f);

            var webViewContainer = contentView.FindViewById<ConstraintLayout>(Resource.Id.webViewContainer);
            ViewGroup.LayoutParams layoutParams = webViewContainer.LayoutParameters;

            // The content view is made at least 90% of the visible width and height.
            contentView.SetMinimumWidth((int)(displayRectangle.Width() * 0.9f));
            contentView.SetMinimumHeight((int)maxHeight);
            layoutParams.Height = (int)webViewHeightPixels;
            webViewContainer.LayoutParameters = layoutParams;
        }

        /// <summary>
        /// Without an onToggleChanged callback, the app language itself is switched: to the first
        /// language unless it is already current, otherwise to the last. The texts then follow the
        /// toggle, and setEulaWebView reloads the address for the language that is now current.
        /// </summary>
        public void OnCheckedChanged(RadioGroup? group, int checkedId)
        {
            var configurationFlag = SmartResolver.GetInstance<IConfigurationFlag>();
            if (onToggleChanged == null)
            {
                LanguageUtils.SetLanguage(getCurrentLanguage().code != languages.First().code ? languages.First().code : languages.Last().code);
            } else {
                onToggleChanged();
            }

            var toggle = contentView.FindViewById<SmartTextToggleButton>(Resource.Id.chkState);
            setEulaTexts(!toggle.Checked);

            setEulaWebView(configurationFlag);
        }
    }
}
