/*
 * Builds a weight label and a confirm button inside the given root. While the view is attached to
 * the window, it connects them to the remote scale sampler: the sampler's observable weight, error
 * flag, button text key and enable flag drive the views. A confirm click is passed to the sampler,
 * which was given addSample as its callback. Initialize must run before OnAttachedToWindow.
 * OnDetachedFromWindow removes the click handler, stops the sampler and unregisters the observers.
 * Weights arrive as whole-number gram strings and are converted to the configured display unit
 * before they are shown or handed to the delegate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using com.mivalin.Sampling.MobileScale.core;
using Shared;
using Shared.MivaLin;

namespace com.mivalin.android.Sampling.MobileScale
{
	/// <summary>
	/// Add-sample view for a connected scale: shows the weight the sampler reads and adds it as a
	/// sample when the confirm button is pressed.
	/// </summary>
	public class ScaleAddSampleView : IScaleAddSampleView, IAndroidAddSampleView
	{
		private Context context;
		private TextView weightTextView;
		private Button confirmButton;
		private IRemoteScaleSampler sampler;
		private readonly List<Action> unregisterObservers = new List<Action>();

		public IAddSampleViewDelegate viewDelegate { get; set; }

		public void Initialize(Context context, ViewGroup root)
		{
			this.context = context;
			var layout = new LinearLayout(context);
			weightTextView = new TextView(context) { Id = Resource.Id.sampleTextView };
			confirmButton = new Button(context) { Id = Resource.Id.addSampleButton };
			layout.AddView(weightTextView);
			layout.AddView(confirmButton);
			root.AddView(layout);
			sampler = SmartResolver.GetInstance<IRemoteScaleSampler>();
		}

		public void OnAttachedToWindow()
		{
			var activity = context as Activity;
			// The sampler gets a way to run work on the UI thread and addSample as its callback,
			// so the context given to Initialize must be an Activity.
			sampler.Initialize(action => activity.RunOnUiThread(action), addSample);
			observe(sampler.FormattedWeight, weight => showWeight());
			observe(sampler.IsErrorText, isError => showWeight());
			observe(sampler.ConfirmButtonTextKey, key => confirmButton.Text = LanguageUtils.LocalizedString(key));
			observe(sampler.EnableConfirmation, enabled => confirmButton.Enabled = enabled);
			confirmButton.Click += confirmClicked;
			// Continuous reading starts only after the observers and the click handler are in
			// place, so the first readings reach the views.
			sampler.GetWeightContinuously();
		}

		public void OnDetachedFromWindow()
		{
			confirmButton.Click -= confirmClicked;
			sampler.Stop();
			// Each observe call stored its own unregister action, so this removes exactly the
			// observers added on attach, and clearing the list lets a later attach start fresh.
			unregisterObservers.ForEach(unregister => unregister());
			unregisterObservers.Clear();
		}

		/// <summary>The dots menu gets the scale's reset row, live while the scale shows a weight.</summary>
		public List<DotsMenuComponent> GetMenuComponents() => new List<DotsMenuComponent> { DotsMenuComponent.ResetWeight };

		/// <summary>
		/// Only the reset row depends on the sampler; any other component is allowed.
		/// </summary>
		public bool ShouldDoAction(DotsMenuComponent component) => component != DotsMenuComponent.ResetWeight || sampler.EnableReset;

		public bool MenuComponentClicked(DotsMenuComponent component)
		{
			if (component != DotsMenuComponent.ResetWeight)
				return false;
			if (sampler.EnableReset)
				sampler.ResetScale();
			return true;
		}

		private void observe<T>(ObservableProperty<T> property, Action<T> onUpdate)
		{
			// The observer starts from the property's current value, and the returned observer is
			// the one the stored unregister action removes.
			var observer = property.RegisterObserver(new Observer<T>(property.Get(), onUpdate));
			unregisterObservers.Add(() => property.UnregisterObserver(observer));
		}

		private void confirmClicked(object sender, EventArgs e)
		{
			sampler.ConfirmButtonClicked();
		}

		/// <summary>
		/// The sampler reads grams; the sample is handed on in the configured unit, as typed samples
		/// are.
		/// </summary>
		private void addSample()
		{
			// showWeight is passed as the error callback, so a refused sample redraws the current
			// reading.
			viewDelegate?.AddSample(displayWeight(sampler.FormattedWeight.Get()), showWeight);
		}

		private void showWeight()
		{
			var text = sampler.FormattedWeight.Get();
			// A reading counts as a weight only if no error is flagged and it parses as an
			// invariant-culture integer: "1250" is shown converted and followed by the unit label,
			// while error text or "12.5" is shown unchanged.
			var isWeight = !sampler.IsErrorText.Get() && double.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
			viewDelegate?.MenuUpdated(GetMenuComponents());
			weightTextView.Text = isWeight
				? displayWeight(text) + " " + LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey())
				: text;
		}

		private static string displayWeight(string grams)
		{
			// Text that is not a whole number is returned as it is.
			return double.TryParse(grams, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
				? UnitOfMeasureUtils.GetDisplayableWeight(value)
				: grams;
		}
	}
}
