// Stands in for MvvmCross: 6.x namespaces the app imports without using a type from them; one marker type each.
namespace MvvmCross.Converters { public interface IMvxValueConverter { } }
namespace MvvmCross.Plugin.Messenger { public abstract class MvxMessage { } }
namespace MvvmCross.Platforms.Android.Binding.BindingContext { public interface IMvxAndroidBindingContext { } }
namespace MvvmCross.Platforms.Android.Views.Fragments { public interface IMvxFragmentView { } }
