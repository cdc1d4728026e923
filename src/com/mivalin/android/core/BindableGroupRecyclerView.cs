/*
 * Vertical list that, once OnInitalize is called, owns a BindableGroupRecyclerAdapter and tracks
 * one expanded row through the adapter's ClickedRowPosition. Row clicks toggle that position and
 * refresh only the affected rows. Every refresh first raises RemoveButtonsFromRow so subscribers
 * can clear swiped row buttons. Until OnInitalize runs, mAdapter and the layout manager are null.
 */
namespace com.mivalin.android.core
{
	using System;
	using Android.Content;
	using Android.Util;
	using Android.Views;
	using Android.Content.Res;
	using Android.OS;
	using global::Android.Support.V7.Widget;
	using com.mivalin.android.core.sdk;
	using global::Android.Widget;
	using global::Android.Support.V7.Widget.Helper;
	using Android.Support.Design.Widget;
	using Shared;
	using global::Android.Support.V4.Content;

	public class BindableGroupRecyclerView : RecyclerView
	{
		private BindableGroupRecyclerAdapter _Adapter;
		public BindableGroupRecyclerAdapter mAdapter
		{
			get { return _Adapter; }
			private set { _Adapter = value; }
		}

		private IClickListener clickListener;
		private LinearLayoutManager layoutManager;
		private ItemTouchHelper itemTouchHelper;

		public event EventHandler RemoveButtonsFromRow;

		public BindableGroupRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public void OnInitalize(IAddRemoveButtonsDelegate buttonsDelegate)
		{

			clickListener = new RecyclerClickListener(OnClick);
			mAdapter = new BindableGroupRecyclerAdapter(Context, clickListener);
			mAdapter.buttonsDelegate = buttonsDelegate;
			layoutManager = new LinearLayoutManager(this.Context, LinearLayoutManager.Vertical, false);
			this.SetLayoutManager(layoutManager);
			this.SetAdapter(mAdapter);
		}

		/// <summary>
		/// Clicking the open row closes it (-1), and clicking another row moves the selection
		/// there. Example: row 2 open, click 5, and rows 2 to 5 (count 4) are refreshed. When only
		/// one of the two positions is set, just that row is refreshed. The whole list is refreshed
		/// when neither is set.
		/// </summary>
		private void OnClick(View view, int position)
		{
			var oldValue = mAdapter.ClickedRowPosition;
			mAdapter.ClickedRowPosition = mAdapter.ClickedRowPosition == position ? -1 : position;
			var condition = mAdapter.ClickedRowPosition != -1 && oldValue != -1;
			if (condition)
			{
				var start = mAdapter.ClickedRowPosition < oldValue ? mAdapter.ClickedRowPosition : oldValue;
				var end = mAdapter.ClickedRowPosition > oldValue ? mAdapter.ClickedRowPosition : oldValue;
				CustomNotifyItemRangeChanged(start, end - start + 1);
			}
			else if (mAdapter.ClickedRowPosition != -1)
			{
				CustomNotifyItemRangeChanged(mAdapter.ClickedRowPosition, 1);
			}
			else if (oldValue != -1)
			{
				CustomNotifyItemRangeChanged(oldValue, 1);
			}
			else
			{
				CustomNotifyItemRangeChanged(0, mAdapter.ItemsSource.Count);
			}

			// Scrolls when the selected row is not completely visible, bringing the expanded row
			// on screen.
			if (layoutManager.FindLastCompletelyVisibleItemPosition() < mAdapter.ClickedRowPosition || layoutManager.FindFirstCompletelyVisibleItemPosition() > mAdapter.ClickedRowPosition)
			{
				layoutManager.ScrollToPosition(mAdapter.ClickedRowPosition);
			}

		}

		/// <summary>
		/// Refreshes up to two rows, skipping any argument left at -1.
		/// </summary>
		public void CustomNotifyItemChanged(int position = -1, int anotherPosition = -1)
		{
			RemoveDeleteButtonFromSwipedPos();
			if (position != -1)
			{
				mAdapter.NotifyItemChanged(position);
			}
			if (anotherPosition != -1)
			{
				mAdapter.NotifyItemChanged(anotherPosition);
			}
		}

		private void CustomNotifyItemRangeChanged(int positionStart, int itemCount)
		{
			RemoveDeleteButtonFromSwipedPos();
			if (positionStart != -1 || itemCount != -1)
			{
				mAdapter.NotifyItemRangeChanged(positionStart, itemCount);
			}
		}

		public void RemoveDeleteButtonFromSwipedPos()
		{
			RemoveButtonsFromRow?.Invoke(this, null);
		}

		/// <summary>
		/// Disposes the adapter, layout manager and touch helper, and clears these fields and the
		/// listener so later reads see null.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (mAdapter != null)
				{
					mAdapter?.Dispose();
					mAdapter = null;
				}

				if (clickListener != null)
				{
					clickListener = null;
				}

				if (layoutManager != null)
				{
					layoutManager?.Dispose();
					layoutManager = null;
				}

				if (itemTouchHelper != null)
				{
					itemTouchHelper?.Dispose();
					itemTouchHelper = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
