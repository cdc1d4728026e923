/*
 * Drives swipe-to-reveal on a recycler view of scanned items. A swiped row slides only as far as
 * the underlay buttons behind it: delete, plus override price when that item allows it. Those
 * buttons are painted in the gap. swipedPos holds the open row and recoverQueue the rows to be
 * rebound; recoverSwipedItem drains that queue through the adapter. Touches reach OnTouch: inside
 * the open row they go to a gesture detector whose listener holds the current buttons, outside it
 * they close the row. Scanning is paused while a swipe is in progress.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Pdf;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    public class SwipeHelper : ItemTouchHelper.SimpleCallback, View.IOnTouchListener
    {
        /// <summary>
        /// Adapter position of the row left open, or -1 when none is open; OnTouchListenerEvent
        /// ignores touches while it is negative.
        /// </summary>
        public int swipedPos = -1;
        /// <summary>
        /// Positions waiting to be rebound by the adapter; negative entries are dropped when the
        /// queue is drained.
        /// </summary>
        public List<int> recoverQueue;
        internal int BUTTON_WIDTH;
        /// <summary>
        /// A weak reference does not by itself keep the recycler view alive; every use goes through
        /// TryGetTarget.
        /// </summary>
        internal WeakReference<RecyclerView> _weakRecyclerView;
        internal GestureDetector gestureDetector;
        SwipedUnderlayButtonGestureListener gestureListener;
        readonly IAndroidScannerManager scannerManager;


        /// <summary>
        /// Buttons for the row being drawn, rebuilt on each swipe frame.
        /// </summary>
        List<UnderlayButton> buffer;
        readonly bool allowPriceOverride = false;
        /// <summary>
        /// Fraction of the row width a swipe must pass to count as swiped; it stays 0.5 until
        /// OnSwiped recomputes it.
        /// </summary>
        float swipeThreshold = 0.5f;

        public SwipeHelper(Context context, RecyclerView recyclerView, bool allowPriceOverride) : base(0, ItemTouchHelper.Left)
        {
            _weakRecyclerView = new WeakReference<RecyclerView>(recyclerView);
            recoverQueue = new List<int>();
            gestureListener = new SwipedUnderlayButtonGestureListener();
            gestureDetector = new GestureDetector(context, gestureListener);
            BUTTON_WIDTH = DpiToPixelConverter.Convert(75f);
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            this.allowPriceOverride = allowPriceOverride;
        }

        /// <summary>
        /// The swipe direction comes from the localized isLtr value: leftward for left-to-right
        /// languages, rightward otherwise. bool.Parse throws if that string is not true or false.
        /// Drag flags of 0 disable dragging.
        /// </summary>
        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            int swipeDirection;
            if (bool.Parse(LanguageUtils.LocalizedString("isLtr")))
            {
                swipeDirection = ItemTouchHelper.Left;
            }
            else
            {
                swipeDirection = ItemTouchHelper.Right;
            }
            return MakeMovementFlags(0, swipeDirection);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        /// <summary>
        /// The scanner is paused as soon as a row is picked up for swiping and resumed when the
        /// helper returns to idle.
        /// </summary>
        public override void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
        {

            switch (actionState)
            {
                case ItemTouchHelper.ActionStateIdle:
                    scannerManager.Resume();
                    break;
                case ItemTouchHelper.ActionStateSwipe:
                    scannerManager.Pause();
                    break;
                default:
                    break;
            }
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            var pos = viewHolder.AdapterPosition;

            // The previously open row, if it is a different row, is queued so it gets rebound. The
            // initial -1 is queued as well but skipped when drained.
            if (swipedPos != pos)
            {
                recoverQueue.Add(swipedPos);
            }

            swipedPos = pos;
            var buttonCount = gestureListener.buttons == null ? 0 : gestureListener.buttons.Count;
            // The threshold is half the width of the revealed buttons, as a fraction of the row's
            // width. For example, 2 buttons × 75 dp × 0.5 gives 75 dp of the row. When there are
            // no buttons yet, the threshold becomes 0.
            swipeThreshold = 0.5f * buttonCount * BUTTON_WIDTH / viewHolder.ItemView.Width;
            recoverSwipedItem();
        }

        public override float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder)
        {
            return swipeThreshold;
        }

        /// <summary>
        /// A tenth of the default minimum fling speed, so slower flings still complete a swipe.
        /// </summary>
        public override float GetSwipeEscapeVelocity(float defaultValue)
        {
            return 0.1f * defaultValue;
        }

        /// <summary>
        /// Raises the ceiling on the fling speed ItemTouchHelper takes into account to five times
        /// the default.
        /// </summary>
        public override float GetSwipeVelocityThreshold(float defaultValue)
        {
            return 5.0f * defaultValue;
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            var pos = viewHolder.AdapterPosition;
            var x = dX;
            var itemView = viewHolder.ItemView;

            // A negative position means the holder is not bound to an item, and neither the
            // buttons nor the base translation are drawn.
            if (pos < 0)
            {
                return;
            }

            if (actionState == ItemTouchHelper.ActionStateSwipe)
            {
                // Only a nonzero offset rebuilds the buttons; clearBuffer first unhooks the
                // handlers of the previous frame's buttons.
                if (dX > 0 || dX < 0)
                {
                    clearBuffer();
                    instantiateUnderlayButton(viewHolder.AdapterPosition);

                    // The listener receives this frame's list, so a later tap reaches the buttons
                    // just drawn.
                    gestureListener.buttons = buffer;

                    // The finger's offset is scaled so a full-width swipe moves the row by exactly
                    // the buttons' total width. Example: with a 1000 px row, a 200 px BUTTON_WIDTH
                    // and 2 buttons, dX -500 gives -500 × 2 × 200 / 1000 = -200. A dX of -1000
                    // gives -400, which shows both buttons in full.
                    x = dX * buffer.Count * BUTTON_WIDTH / itemView.Width;
                    drawButtons(c, itemView, buffer, pos, x);
                }
            }

            base.OnChildDraw(c, recyclerView, viewHolder, x, dY, actionState, isCurrentlyActive);
        }

        /// <summary>
        /// Drains the queue from the front and asks the adapter to rebind each non-negative
        /// position. Remove by value takes out the first match, which is the entry just read.
        /// </summary>
        public void recoverSwipedItem()
        {
            while (recoverQueue.Count > 0)
            {
                var pos = recoverQueue[0];

                recoverQueue.Remove(pos);

                if (pos > -1)
                {
                    _weakRecyclerView.TryGetTarget(out RecyclerView recyclerView);
                    recyclerView.GetAdapter().NotifyItemChanged(pos);
                }
            }
        }

        void drawButtons(Canvas c, View itemView, List<UnderlayButton> buffer, int pos, float dX)
        {

            // Rows whose item view is a RelativeLayout get no buttons painted, though the base
            // call still moves the row.
            if (itemView is RelativeLayout)
            {
                return;
            }

            // A negative offset means the row moved left, so the gap opens on its right.
            if (dX < 0)
            {
                drawButtonsOnRight(c, itemView, buffer, pos, dX);
                return;
            }

            drawButtonsOnLeft(c, itemView, buffer, pos, dX);
        }

        void drawButtonsOnRight(Canvas c, View itemView, List<UnderlayButton> buffer, int pos, float dX)
        {

            float right = itemView.Right;
            // The revealed width is split evenly and filled from the right edge inward, so the
            // first button in the list sits outermost. Example: with right at 1000, dX -400 and 2
            // buttons, delete covers 800–1000 and override price 600–800.
            var dButtonWidth = (-1 * dX) / buffer.Count;

            foreach (var button in buffer)
            {
                var left = right - dButtonWidth;
                button.onDraw(
                    c,
                    new RectF(left, itemView.Top, right, itemView.Bottom),
                    pos
                );

                right = left;
            }
        }

        void drawButtonsOnLeft(Canvas c, View itemView, List<UnderlayButton> buffer, int pos, float dX)
        {

            float left = itemView.Left;
            // Same even split, filled from the left edge, with the first button outermost on the
            // left.
            var dButtonWidth = dX / buffer.Count;

            foreach (var button in buffer)
            {
                var right = dButtonWidth + left;
                button.onDraw(
                    c,
                    new RectF(left, itemView.Top, right, itemView.Bottom),
                    pos
                );

                left = right;
            }
        }

        /// <summary>
        /// Delete is always present and comes first. Override price is added second only when
        /// getOverridePriceButton returns one, so the list holds one or two buttons.
        /// </summary>
        public void instantiateUnderlayButton(int position)
        {

            buffer = new List<UnderlayButton>();

            var deleteButton = getDeleteUnderlayButton();
            if (deleteButton != null)
            {
                buffer.Add(deleteButton);
            }

            var overridePriceButton = getOverridePriceButton(position);
            if (overridePriceButton != null)
            {
                buffer.Add(overridePriceButton);
            }
        }

        /// <summary>
        /// Unhooking both handlers from every old button drops their delegates that point back at
        /// this helper. Removing a handler that was never added does nothing.
        /// </summary>
        private void clearBuffer()
        {
            if (buffer == null)
            {
                return;
            }

            foreach (var button in buffer)
            {
                button.onClickEvent -= overridePriceAction;
                button.onClickEvent -= deleteItemAction;
            }

            buffer.Clear();
        }

        UnderlayButton getDeleteUnderlayButton()
        {

            global::Android.Graphics.Color color = new global::Android.Graphics.Color(ContextCompat.GetColor(global::Android.App.Application.Context, Resource.Color.deleteItemButtonGradientEnd));
            string text = LanguageUtils.LocalizedString("underlayButtonRemove");
            var icon = Resource.Drawable.TrashCanSmall;

            var deleteButton = new UnderlayButton(text, icon, color);
            deleteButton.onClickEvent += deleteItemAction;

            return deleteButton;
        }

        /// <summary>
        /// The open row is closed before the delete, so swipedPos becomes -1 and touches are
        /// ignored until another row is swiped.
        /// </summary>
        private void deleteItemAction(object sender, int pos)
        {
            recoverQueue.Add(swipedPos);
            swipedPos = -1;
            recoverSwipedItem();

            _weakRecyclerView.TryGetTarget(out RecyclerView recyclerView);
            BindableGroupRecyclerAdapter recyclerAdapter = recyclerView.GetAdapter() as BindableGroupRecyclerAdapter;
            recyclerAdapter.DeleteItemInPosition(pos);
        }

        UnderlayButton getOverridePriceButton(int position)
        {

            _weakRecyclerView.TryGetTarget(out RecyclerView recyclerView);
            BindableGroupRecyclerAdapter recyclerAdapter = recyclerView.GetAdapter() as BindableGroupRecyclerAdapter;
            // No override button is made for a position outside the adapter's items, when this
            // helper was built without price override, or for Pwp and Multicode items.
            if (position < 0 || position >= recyclerAdapter.ItemsSource.Count)
            {
                return null;
            }

            ScannedItem currentScannedItem = recyclerAdapter.ItemsSource[position];
            AppConfiguration appConfig = AppConfiguration.Instance;
            bool isPwp = currentScannedItem.type == ScannedItemType.Pwp;
            bool isMulticode = currentScannedItem.type == ScannedItemType.Multicode;
            if (!(allowPriceOverride) || isPwp || isMulticode)
            {
                return null;
            }

            var color = new global::Android.Graphics.Color(ContextCompat.GetColor(global::Android.App.Application.Context, Resource.Color.OverridePriceUnderlayButtonColor));

            string text = LanguageUtils.LocalizedString("underlayButtonOverridePrice");
            var icon = Resource.Drawable.overridePriceIcon;

            var overridePriceButton = new UnderlayButton(text, icon, color);
            overridePriceButton.onClickEvent += overridePriceAction;

            return overridePriceButton;
        }


        /// <summary>
        /// Closes the open row the same way deleteItemAction does, then hands the position to the
        /// adapter's OverridePrice.
        /// </summary>
        private void overridePriceAction(object sender, int pos)
        {
            recoverQueue.Add(swipedPos);
            swipedPos = -1;
            recoverSwipedItem();

            _weakRecyclerView.TryGetTarget(out RecyclerView recyclerView);
            BindableGroupRecyclerAdapter recyclerAdapter = recyclerView.GetAdapter() as BindableGroupRecyclerAdapter;
            recyclerAdapter.OverridePrice(pos);
        }

        /// <summary>
        /// Always returns false, so the recycler view still receives the touch for its own
        /// scrolling and swiping.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            OnTouchListenerEvent(v, e);
            return false;
        }

        /// <summary>
        /// Compares raw screen coordinates against the open row's global visible rectangle.
        /// </summary>
        void OnTouchListenerEvent(object sender, MotionEvent e)
        {
            if (e == null || swipedPos < 0)
            {
                return;
            }

            RecyclerView recyclerView = null;
            _weakRecyclerView?.TryGetTarget(out recyclerView);

            if (recyclerView == null)
            {
                return;
            }
            // Any move while a row is open redraws the queued rows, and then goes on like a press
            // or a lift: inside the open row to the gesture detector, outside it closing the row.
            if (e.Action == MotionEventActions.Move)
            {
                recoverSwipedItem();
            }

            // If the open row has no view holder, for example when it is scrolled out, the touch
            // is ignored and the row stays open.
            var holder = recyclerView.FindViewHolderForAdapterPosition(swipedPos);

            if (holder == null)
            {
                return;
            }
            var itemView = holder.ItemView;

            if (itemView == null)
            {
                return;
            }

            Rect rect = new Rect();
            itemView.GetGlobalVisibleRect(rect);
            var point = new Point((int)e.RawX, (int)e.RawY);

            // Actions other than down, up and move, such as cancel, are ignored.
            if (e.Action != MotionEventActions.Down && e.Action != MotionEventActions.Up && e.Action != MotionEventActions.Move)
            {
                return;
            }

            // Only the vertical extent is tested, so a touch anywhere across the open row's height
            // counts as inside. The gesture detector then delivers confirmed single taps to the
            // button listener.
            if (rect.Top < point.Y && rect.Bottom > point.Y)
            {

                gestureDetector.OnTouchEvent(e);

            }
            else
            {
                recoverQueue.Add(swipedPos);
                swipedPos = -1;
                recoverSwipedItem();
            }

            point.Dispose();
            rect.Dispose();

        }

        /// <summary>
        /// Detaches this helper from the recycler view and disposes the gesture objects; disposing
        /// the listener also disposes the buttons it holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {

                _weakRecyclerView.TryGetTarget(out RecyclerView recyclerView);
                if (recyclerView != null)
                {
                    recyclerView.SetOnTouchListener(null);
                }

                recoverQueue = null;
                _weakRecyclerView = null;

                if (gestureDetector != null)
                {
                    gestureDetector.Dispose();
                    gestureDetector = null;
                }

                if (gestureListener != null)
                {
                    gestureListener.Dispose();
                    gestureListener = null;
                }
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Receives the gesture detector's events and dispatches confirmed single taps to the underlay
    /// buttons it holds.
    /// </summary>
    public class SwipedUnderlayButtonGestureListener : GestureDetector.SimpleOnGestureListener
    {

        #region Properties

        public List<UnderlayButton> buttons { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Buttons are tried in order, null entries are skipped, and the first button whose OnClick
        /// returns true ends the loop. The method returns true whether or not a button handled the
        /// tap.
        /// </summary>
        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            if (buttons != null)
            {
                foreach (var button in buttons)
                {
                    if (button == null)
                    {
                        continue;
                    }
                    if (button.OnClick(e.GetX(), e.GetY()))
                    {
                        break;
                    }
                }
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (buttons != null)
                {
                    foreach (var button in buttons)
                    {
                        button.Dispose();
                    }

                    buttons = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
