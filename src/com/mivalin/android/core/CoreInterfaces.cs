using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Makes the payment barcode of the current order and the text shown under it.
    /// </summary>
    public interface IPaymentBarcodeGenerator
    {
        Bitmap GenerateBarcode();
        string GetBarcodeToShow();

        /// <summary>
        /// Two-dimensional codes are square; a line barcode (the default) is not.
        /// </summary>
        bool isSquare() => false;
    }

    /// <summary>
    /// Sets up the back button of the main screen's top bar inside the given root view.
    /// </summary>
    public interface IMainActivityTopNavBar
    {
        void InitializeBackButton(View root);
    }

    public interface IEwpsViewTopNavBar
    {
        void InitializeBackButton(View root);
    }

    /// <summary>
    /// Decides whether the scan-cart screen shows a back button.
    /// </summary>
    public interface IScanCartTopNavBar
    {
        bool showBackButton();
    }

    /// <summary>
    /// Shows basket-calculation progress in the top bar of the given activity.
    /// </summary>
    public interface IBasketCalculationViewDelegate : IBasketCalculationDelegate
    {
        void Initialize(ITopNavBarView topNavBarView, Activity activity);
    }

    /// <summary>
    /// Loads a named image into the image view.
    /// </summary>
    public interface IImageExtension
    {
        void GetImage(string name, ImageView target);
    }

    /// <summary>
    /// Events of the application's own lifecycle, logged by name.
    /// </summary>
    public enum ApplicationLifecycleEventsEnum
    {
        APPLICATION_CREATED
    }

    /// <summary>
    /// View types of the scanned-items lists.
    /// </summary>
    public enum RowTypes
    {
        COLLAPSED_ITEM,
        SELECTED_UNIT_ITEM,
        SELECTED_WEIGHTED_ITEM,
        SELECTED_DEPARTMENT_ITEM,
        SELECTED_FIXED_QUANTITY_ITEM,
        FOOTER_VIEW
    }
}

namespace com.mivalin.android.core.Interfaces
{
    /// <summary>
    /// Starts crash reporting for the app, once, from the first activity.
    /// </summary>
    public interface ICrashlyticsInitializer
    {
        void initialize(Activity activity);
    }

    /// <summary>
    /// Reads a dynamic link the app was opened with.
    /// </summary>
    public interface IDynamicLinkResolver
    {
        void initializeFirebase(Activity activity);
        void getDynamicLink(Intent intent);
    }
}

namespace com.mivalin.android.core.sdk
{
    public interface ICameraPermissionManager
    {
        void AskPermissionIfNeeded();
    }

    /// <summary>
    /// The action-mode callback of SmartEditText (the copy/paste menu).
    /// </summary>
    public interface ISmartActionModeCallback : ActionMode.ICallback
    {
    }
}

namespace com.mivalin.android.core.sdk.Tools
{
    /// <summary>
    /// Registered at setup; makes the app accept the backend's certificate.
    /// </summary>
    public interface ITrustSSLCertificate
    {
    }
}
