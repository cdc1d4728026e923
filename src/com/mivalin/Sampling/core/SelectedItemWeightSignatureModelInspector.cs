/*
 * Holds the chosen item's description, sample count, average, standard deviation and sample list
 * for the samples screen, and raises the property changes the views bind to. Weights are kept as
 * doubles and become display strings through UnitOfMeasureUtils, with Kg passed as the unit.
 * MarkOutlier flags samples against the stored average and deviation. Clear, OnSaveState and
 * OnRestoreState reset, write and read the same fields; edit mode is reset but not saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// The chosen item's samples and statistics; the string forms follow the configured unit.
	/// </summary>
	public class SelectedItemWeightSignatureModelInspector : BaseLifecycleModelInspector, ISelectedItemWeightSignatureModelInspector
	{
		private string _itemDescription;
		private int _numberOfSamples;
		private double _averageWeight;
		private double _std;
		private List<Sample> _samples;
		private bool _isEditMode;

		public string itemId { get; set; }
		public string itemBarcode { get; set; }

		public string ItemDescription
		{
			get => _itemDescription;
			set { _itemDescription = value; RaisePropertyChanged(() => ItemDescription); }
		}

		public int NumberOfSamples
		{
			get => _numberOfSamples;
			set { _numberOfSamples = value; RaisePropertyChanged(() => NumberOfSamples); }
		}

		public double AverageWeight
		{
			get => _averageWeight;
			// The change is announced under AverageWeightStr, the string form the views bind to;
			// STD does the same with StdStr.
			set { _averageWeight = value; RaisePropertyChanged(() => AverageWeightStr); }
		}

		public string AverageWeightStr => UnitOfMeasureUtils.GetDisplayableWeight(_averageWeight, UnitOfMeasure.Kg);

		public double STD
		{
			get => _std;
			set { _std = value; RaisePropertyChanged(() => StdStr); }
		}

		public string StdStr => UnitOfMeasureUtils.GetDisplayableWeight(_std, UnitOfMeasure.Kg);

		public List<Sample> Samples
		{
			get => _samples;
			set
			{
				_samples = value;
				RaisePropertyChanged(() => Samples);
				// hasOutliers is derived from the list, so a new list has to announce it as well.
				RaisePropertyChanged(() => hasOutliers);
			}
		}

		public bool isEditMode
		{
			get => _isEditMode;
			set { _isEditMode = value; RaisePropertyChanged(() => isEditMode); }
		}

		public bool hasOutliers => _samples?.Any(s => s.outlier) ?? false;

		/// <summary>
		/// Marks as outliers the samples more than two standard deviations from the average.
		/// </summary>
		public bool MarkOutlier()
		{
			foreach (var sample in _samples ?? new List<Sample>())
			{
				// A zero deviation never marks an outlier, and every sample's flag is recomputed,
				// which clears earlier marks. Example: an average of 500 and a deviation of 10
				// give a band of 480 to 520, so a sample of 525 is an outlier and one of 515 is
				// not.
				sample.outlier = _std > 0 && Math.Abs(sample.weight - _averageWeight) > 2 * _std;
			}
			RaisePropertyChanged(() => hasOutliers);
			return hasOutliers;
		}

		public override void Clear()
		{
			base.Clear();
			_itemDescription = null;
			_numberOfSamples = 0;
			_averageWeight = 0;
			_std = 0;
			_samples = null;
			_isEditMode = false;
			itemId = null;
			itemBarcode = null;
		}

		/// <summary>
		/// This order is the stream format OnRestoreState reads back field by field; edit mode is
		/// not part of it.
		/// </summary>
		protected override void OnSaveState(ISerializer serializer, int flags)
		{
			serializer.WriteString(_itemDescription);
			serializer.WriteInt(_numberOfSamples);
			serializer.WriteDouble(_averageWeight);
			serializer.WriteDouble(_std);
			serializer.WriteSerializableList(_samples, flags);
			serializer.WriteString(itemId);
			serializer.WriteString(itemBarcode);
		}

		protected override void OnRestoreState(IDeserializer deserializer)
		{
			_itemDescription = deserializer.ReadString();
			_numberOfSamples = deserializer.ReadInt();
			_averageWeight = deserializer.ReadDouble();
			_std = deserializer.ReadDouble();
			_samples = deserializer.ReadDeserializableList<Sample>();
			itemId = deserializer.ReadString();
			itemBarcode = deserializer.ReadString();
		}
	}
}
