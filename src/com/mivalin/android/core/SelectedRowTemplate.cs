/*
 * Holders for selected rows. The abstract SelectedRowTemplate adds an icon, promo, deposit, tags,
 * unit and item prices and a per-unit label to the base row. Each subclass picks the id of its
 * per-unit label and adds its own controls: quantity buttons, weight fields or a read-only
 * quantity. Each Dispose clears its own references and then calls its base.
 */
using Android.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using Android.Runtime;
using Android.Media;
using System;

namespace com.mivalin.android.core {

	public abstract class SelectedRowTemplate : BaseRowTemplate {

		/// <summary>
		/// Called from the base constructor, so an override runs before the subclass constructor
		/// body and must not use subclass fields.
		/// </summary>
		protected abstract int getPerUnitTextViewResourceId();

		public ImageView itemIcon { get; private set; }

		public TextView tvPromo { get; private set; }

		public LinearLayout tagsLayout { get; private set; }

		public TextView tvDeposit { get; private set; }

		public SmartCurrencyTextView depositAmount { get; private set; }

		public SmartCurrencyTextView unitPrice { get; private set; }

		public SmartCurrencyTextView itemPrice { get; private set; }

		public TextView tvPerUnit { get; private set; }

		/// <summary>
		/// Wraps an existing Java object and looks up no views, so every view property stays null.
		/// </summary>
		public SelectedRowTemplate(IntPtr javaRef, JniHandleOwnership transfer) : base(javaRef, transfer) { }

		public SelectedRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			itemIcon = itemView.FindViewById<ImageView>(Resource.Id.ivItemIcon);
			tvPromo = itemView.FindViewById<TextView>(Resource.Id.tvPromo);
			tvDeposit = itemView.FindViewById<TextView>(Resource.Id.tvDeposit);
			depositAmount = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.tvDepositCurrency);
			tagsLayout = itemView.FindViewById<LinearLayout>(Resource.Id.tagsLayout);
			unitPrice = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.unitPrice);
			itemPrice = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.itemPrice);
			// The id comes from the subclass; DepartmentRowTemplate returns 0, which no resource
			// id uses, so it gets no per-unit view.
			tvPerUnit = itemView.FindViewById<TextView>(getPerUnitTextViewResourceId());
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				this.itemIcon = null;
				this.tvPromo = null;
				this.tvDeposit = null;
				this.depositAmount = null;
				this.tagsLayout = null;
				this.unitPrice = null;
				this.itemPrice = null;
				this.tvPerUnit = null;
			}
			base.Dispose(disposing);
		}

	}

	/// <summary>
	/// A regular selected row with a quantity button and add and remove buttons; its per-unit label
	/// uses pricePerUnit.
	/// </summary>
	public class SelectedRegularRowTemplate : SelectedRowTemplate {

		public Button quantitySelector { get; private set; }

		public ImageButton removeButton { get; private set; }

		public ImageButton addButton { get; private set; }

		public SelectedRegularRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			quantitySelector = itemView.FindViewById<Button>(Resource.Id.quantitySelector);
			removeButton = itemView.FindViewById<ImageButton>(Resource.Id.removeButton);
			addButton = itemView.FindViewById<ImageButton>(Resource.Id.addButton);
		}

		protected override int getPerUnitTextViewResourceId()
		{
			return Resource.Id.pricePerUnit;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				quantitySelector = null;
				removeButton = null;
				addButton = null;
			}
			base.Dispose(disposing);
		}

	}

	/// <summary>
	/// A weighted selected row with weight and weight-unit views; its per-unit label uses
	/// weightPerUnit.
	/// </summary>
	public class SelectedWeightedRowTemplate : SelectedRowTemplate {

		public TextView tvWeight { get; private set; }

		public TextView tvWeightUnit { get; private set; }

		public SelectedWeightedRowTemplate(IntPtr javaRef, JniHandleOwnership transfer) : base(javaRef, transfer) { }

		public SelectedWeightedRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			tvWeight = itemView.FindViewById<TextView>(Resource.Id.weight);
			tvWeightUnit = itemView.FindViewById<TextView>(Resource.Id.weightUnit);
		}

		protected override int getPerUnitTextViewResourceId()
		{
			return Resource.Id.weightPerUnit;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				tvWeight = null;
				tvWeightUnit = null;
			}
			base.Dispose(disposing);
		}

	}

	public class DepartmentRowTemplate : SelectedRowTemplate {
		/// <summary>
		/// Hides the inherited itemPrice property. Code typed as DepartmentRowTemplate reads this
		/// field, while code typed as a base class reads the property, and both hold the lookup of
		/// the same id.
		/// </summary>
		public SmartCurrencyTextView itemPrice;

		public DepartmentRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			itemPrice = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.itemPrice);
		}

		protected override int getPerUnitTextViewResourceId()
		{
			return 0;
		}

	}

	/// <summary>
	/// Reads the quantitySelector id as a plain TextView, so a layout can put either a Button or a
	/// TextView there, since Button derives from TextView.
	/// </summary>
	public class SelectedFixedQuantityRowTemplate : SelectedRowTemplate {

		public TextView quantityTextView { get; private set; }

		public SelectedFixedQuantityRowTemplate(IntPtr javaRef, JniHandleOwnership transfer) : base(javaRef, transfer) { }

		public SelectedFixedQuantityRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			quantityTextView = itemView.FindViewById<TextView>(Resource.Id.quantitySelector);
		}

		protected override int getPerUnitTextViewResourceId()
		{
			return Resource.Id.pricePerUnit;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				quantityTextView = null;
			}
			base.Dispose(disposing);
		}

	}
}
