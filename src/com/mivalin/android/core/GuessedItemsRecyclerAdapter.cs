/*
 * Shows up to two sections in a sectioned list: guessed items the user can act on, and guessed
 * categories that are only informational. Both lists come from MvvmCross bindings to the
 * EwpsAndGuessViewModel, and each assignment triggers a full refresh. Section numbers are not
 * fixed: reading SectionCount recomputes them from which lists are non-empty. The header, row and
 * count methods compare against those numbers, so they rely on SectionCount having been read after
 * the latest change. The context is held weakly and looked up again when a row's button is tapped.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using Shared;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    public class GuessedItemsRecyclerAdapter : SectionsRecyclerViewAdapter
    {
        WeakReference<Context> _weakContext;
        private IClickListener clickListener;
        private List<GuessedItem> _guessedItems;
        public List<GuessedItem> guessedItems
        {
            get { return _guessedItems; }
            set
            {
                _guessedItems = value;
                NotifyDataSetChanged();
            }
        }
        private List<GuessedCategory> _guessedCategories;
        public List<GuessedCategory> guessedCategories
        {
            get { return _guessedCategories; }
            set
            {
                _guessedCategories = value;
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Position of each section in the current layout, or -1 while that section is absent.
        /// </summary>
        private int guessedItemSection;
        private int guessedCategorySection;

        public override int SectionCount => getSectionCount();

        /// <summary>
        /// Items come first when present. Example: no items and 3 categories gives
        /// guessedCategorySection 0, guessedItemSection -1 and a count of 1. Both lists non-empty
        /// gives 0 and 1 and a count of 2.
        /// </summary>
        private int getSectionCount()
        {
            var sectionCount = 0;
            // Both indexes are reset to -1 so an empty or null list drops its section.
            guessedItemSection = -1;
            guessedCategorySection = -1;
            if (guessedItems != null && guessedItems.Count > 0)
            {
                guessedItemSection = sectionCount;
                sectionCount++;
            }

            if (guessedCategories != null && guessedCategories.Count > 0)
            {
                guessedCategorySection = sectionCount;
                sectionCount++;
            }

            return sectionCount;
        }

        /// <summary>
        /// The context must be an EwpsAndGuessView: it is cast to create both bindings and cast
        /// again when an item's button is tapped.
        /// </summary>
        public GuessedItemsRecyclerAdapter(Context context)
        {
            guessedItemSection = -1;
            guessedCategorySection = -1;
            _weakContext = new WeakReference<Context>(context);

            clickListener = new RecyclerClickListener((view, position) =>
            {

            });

            (context as EwpsAndGuessView).CreateBinding(this)
               .For(x => x.guessedItems)
               .To((EwpsAndGuessViewModel vm) => vm.GuessedItems)
               .Apply();

            (context as EwpsAndGuessView).CreateBinding(this)
            .For(x => x.guessedCategories)
            .To((EwpsAndGuessViewModel vm) => vm.GuessedCategories)
            .Apply();
        }

        public override void bindHeaderForSection(HeaderViewHolder holder, int section)
        {
            var viewHolder = holder as GuessedHeaderViewHolder;
            // The item header joins two localized lines with a newline; the category header uses a
            // single localized line.
            if (section == guessedItemSection)
            {
                var text1 = "ewpsAndGuessText1".LocalizedString();
                var text2 = "ewpsAndGuessText2".LocalizedString();
                viewHolder.itemName.Text = text1 +"\n"+ text2;
            }
            else if (section == guessedCategorySection)
            {
                viewHolder.itemName.Text = "ewpsAndGuessMissingCategory".LocalizedString();
            }

            viewHolder.separatorView.Visibility = ViewStates.Gone;

            // Only the first section's header hides its separator, so the line appears only
            // between sections.
            if (section == 0)
            {
                viewHolder.separatorView.Visibility = ViewStates.Gone;
            }
            else
            {
                viewHolder.separatorView.Visibility = ViewStates.Visible;
            }
        }

        public override void bindRow(RowViewHolder holder, int position, int section)
        {
            // The section index picks the list, and position is the row's index inside that list.
            var viewHolder = holder as GuessedItemViewHolder;

            GuessedObject guessedObject = null;
            if (section == guessedItemSection)
            {
                var guessedItem = guessedItems[position];
                guessedObject = guessedItem;

                if (guessedItem.action == GuessedItemAction.Add)
                {
                    viewHolder.addRemoveButton.SetImageResource(Resource.Drawable.Add_Product);
                }

                // The handler looks up the context through the weak reference at tap time and
                // hands this row's item to the view model.
                viewHolder.addRemoveButton.SetOnClickListener(new OnClickListener(() => 
                {
                    Context context;
                    _weakContext.TryGetTarget(out context);
                    (context as EwpsAndGuessView).ViewModel.HandleItem(guessedItem);
                }));
                new ImageViewItemAssociator().associate(viewHolder.itemImage, guessedItem);
                
            }
            else if (section == guessedCategorySection)
            {
                var category = guessedCategories[position];
                guessedObject = category;
                viewHolder.addRemoveButton.SetImageResource(Resource.Drawable.question_mark_ic);
                // Categories cannot be acted on: a question mark icon replaces the action icon,
                // and any listener left on a reused holder is removed.
                viewHolder.addRemoveButton.SetOnClickListener(null);
                // Categories have no item, so the image is looked up by the category description.
                new ImageViewItemAssociator().associateByImageName(viewHolder.itemImage, category.description);
            }

            // Reached when the section matches neither index; the row is left unchanged.
            if (guessedObject == null)
            {
                return;
            }

            // Both kinds share the rest of the binding: the button is tinted with the app's main
            // color over its own shape, and the description becomes the row name.
            viewHolder.addRemoveButton.Visibility = ViewStates.Visible;
            Color color = new Color(global::Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.mainColor));
            viewHolder.addRemoveButton.SetColorFilter(color, global::Android.Graphics.PorterDuff.Mode.SrcAtop);
            viewHolder.itemName.Text = guessedObject.description;

            // A positive existing quantity shows the localized already-scanned text followed by
            // the count, e.g. " 2". Zero or less hides the line.
            if (guessedObject.existingQuantity > 0)
            {
                viewHolder.itemQuantity.Visibility = ViewStates.Visible;
                viewHolder.itemQuantity.Text = "guessedItemAlreadyScanned".LocalizedString() + " " + guessedObject.existingQuantity;
            }
            else
            {
                viewHolder.itemQuantity.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Returns 0 for a section that matches neither index.
        /// </summary>
        public override int numberOfItemsInSection(int section)
        {
            if (section == guessedItemSection)
            {
                return guessedItems.Count;
            }
            else if (section == guessedCategorySection)
            {
                return guessedCategories.Count;
            }

            return 0;
        }

        /// <summary>
        /// Every header, and every row, uses one layout whatever its section; the section only
        /// matters when binding.
        /// </summary>
        public override HeaderViewHolder OnCreateHeader(ViewGroup parent, int section)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(GuessedHeaderViewHolder.layhoutResource, parent, false);
            return new GuessedHeaderViewHolder(itemView, clickListener);
        }

        public override RowViewHolder OnCreateRow(ViewGroup parent, int section)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(GuessedItemViewHolder.layhoutResource, parent, false);
            return new GuessedItemViewHolder(itemView, clickListener);
        }
    }
}
