using System;
using System.Collections.Generic;
using System.Linq;
using com.mivalin.android.Sampling;
using Shared;
using Shared.MivaLin.Views.Converters;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// Samples of the chosen item: adds a sample typed in or read from the scale, and deletes the
	/// samples picked in edit mode. Weights go to the server in grams.
	/// </summary>
	public class SamplingItemSamplesViewModel : BaseViewModel
	{
		public ISelectedItemWeightSignatureModelInspector selectedModelInspector { get; private set; }
		private IWeightSignatureListModelInspector weightSignatureListModelInspector;
		private int _samplesForDeletion;

		public int samplesForDeletion
		{
			get => _samplesForDeletion;
			set { _samplesForDeletion = value; RaisePropertyChanged(() => samplesForDeletion); }
		}

		public List<DotsMenuComponent> menuComponnents => new List<DotsMenuComponent> { DotsMenuComponent.EditList };

		public override void OnViewCreate()
		{
			base.OnViewCreate();
			selectedModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
			weightSignatureListModelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
			var chosen = weightSignatureListModelInspector.chosenItemWeightSignature;
			if (chosen == null)
				return;
			selectedModelInspector.Initialize();
			var handler = SmartResolver.GetInstance<ISelectedWeightSignatureActionHandler>();
			handler.Initialize(samplerId(), chosen.barcode, SamplingStore.Id(), chosen.id);
			ExecuteActionHandlerAsync(handler);
		}

		/// <summary>
		/// The add-sample view that matches the option chosen for this session.
		/// </summary>
		public IAddSampleView GetAddSampleView()
		{
			var option = SmartResolver.GetInstance<ISamplingOptionsModelInspector>().AddSampleOptionType;
			if (option == AddSampleOptionType.Manual)
				return SmartResolver.GetInstance<IManualAddSampleView>();
			return SmartResolver.GetInstance<IScaleAddSampleView>();
		}

		public void MenuComponentClicked(DotsMenuComponent component)
		{
			if (component == DotsMenuComponent.EditList)
				selectedModelInspector.isEditMode = true;
		}

		public void recoverSamplesToDelete()
		{
			foreach (var sample in selectedModelInspector.Samples ?? new List<Sample>())
				sample.selectedForDeletion = false;
			samplesForDeletion = 0;
		}

		public void DeleteSamples()
		{
			var samples = (selectedModelInspector.Samples ?? new List<Sample>()).Where(s => s.selectedForDeletion).ToList();
			if (samples.Count == 0)
				return;
			var handler = SmartResolver.GetInstance<IRemoveWeightSignaturesActionHandler>();
			handler.Initialize(samples, samplerId(), selectedModelInspector.itemId, selectedModelInspector.itemBarcode, SamplingStore.Id());
			ExecuteActionHandlerAsync(handler, true, outcome =>
			{
				if (outcome != ActionHandlerOutcome.Success)
					return;
				samplesForDeletion = 0;
				selectedModelInspector.isEditMode = false;
			});
		}

		/// <summary>
		/// The sample is text in the configured unit, as reformatWeight gives it; an empty, zero or
		/// unreadable weight is refused through the error callback.
		/// </summary>
		public void AddSample(string sample, Action errorAddingSampleCallback)
		{
			var uom = UnitOfMeasureUtils.GetUnitOfMeasure();
			var value = (double)formatter().unformat(sample ?? "").SmartDecimalParse();
			if (value <= 0)
			{
				errorAddingSampleCallback?.Invoke();
				return;
			}
			var handler = SmartResolver.GetInstance<IAddWeightSignatureActionHandler>();
			handler.Initialize(new WeightConverter().ConvertForService(uom, value), samplerId(),
				selectedModelInspector.itemBarcode, SamplingStore.Id(), selectedModelInspector.itemId);
			ExecuteActionHandlerAsync(handler, true, outcome =>
			{
				if (outcome != ActionHandlerOutcome.Success)
					errorAddingSampleCallback?.Invoke();
			});
		}

		public string reformatWeight(string weight)
		{
			return formatter().format(weight);
		}

		/// <summary>
		/// Edit mode is left first; otherwise the list screen gets the new statistics and the
		/// sampler goes back to scanning.
		/// </summary>
		public void onBackPressed(Action onNavigation)
		{
			if (selectedModelInspector.isEditMode)
			{
				selectedModelInspector.isEditMode = false;
				return;
			}
			onNavigation?.Invoke();
			weightSignatureListModelInspector.SyncWeightSignaturesWithSamples();
			SmartResolver.GetInstance<ISamplingNavigator>().NavigateToItemScanView();
		}

		private PostfixWeightStringFormatter formatter()
		{
			return new PostfixWeightStringFormatter(12, LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey()));
		}

		private long samplerId()
		{
			return GetUserLifecycleManager().GetOpertorId() ?? 0;
		}
	}
}
