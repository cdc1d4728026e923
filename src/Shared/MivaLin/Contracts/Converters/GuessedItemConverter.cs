/*
 * Converts guessed items between their contract and domain forms, one at a time or as lists. The
 * list overloads call the single-item overloads for each element. Description, existing quantity,
 * item id and scanned barcode are copied as they are. The action goes through
 * GuessedItemActionConverter.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class GuessedItemConverter
    {
        /// <summary>
        /// Created once in the constructor and only read by the single-item overloads.
        /// </summary>
        private GuessedItemActionConverter actionConverter;

        public GuessedItemConverter()
        {
            this.actionConverter = new GuessedItemActionConverter();
        }

        /// <summary>
        /// Null in returns null, and an empty list returns a new empty list. Null elements are
        /// dropped, so [a, null, b] yields two items and the output can be shorter than the input.
        /// </summary>
        public List<GuessedItem> Convert(List<GuessedItemContract> guessedItemContracts)
        {
            if(guessedItemContracts == null)
            {
                return null;
            }

            var guessedItems = new List<GuessedItem>();

            foreach(var guessedItemContract in guessedItemContracts)
            {
                var guessedItem = Convert(guessedItemContract);
                // Convert only returns null for a null element, so this check is what removes
                // nulls from the list.
                if(guessedItem != null)
                {
                    guessedItems.Add(guessedItem);
                }
            }

            return guessedItems;
        }

        /// <summary>
        /// Mirrors the inbound list overload, with the same null, empty and null-element behaviour.
        /// </summary>
        public List<GuessedItemContract> Convert(List<GuessedItem> guessedItems)
        {
            if(guessedItems == null)
            {
                return null;
            }

            var guessedItemContracts = new List<GuessedItemContract>();

            foreach(var guessedItem in guessedItems)
            {
                var guessedItemContract = Convert(guessedItem);
                if(guessedItemContract != null)
                {
                    guessedItemContracts.Add(guessedItemContract);
                }
            }

            return guessedItemContracts;
        }

        public GuessedItem Convert(GuessedItemContract guessedItemContract)
        {
            if(guessedItemContract == null)
            {
                return null;
            }

            // Arguments are passed by position in this order, so reordering the constructor
            // parameters would silently swap values of the same type.
            var guessedItem = new GuessedItem
            (
                guessedItemContract.description,
                guessedItemContract.existingQuantity,
                guessedItemContract.itemId,
                guessedItemContract.scannedBarcode,
                actionConverter.Convert(guessedItemContract.action)
            );

            return guessedItem;
        }

        public GuessedItemContract Convert(GuessedItem guessedItem)
        {
            if(guessedItem == null)
            {
                return null;
            }

            var guessedItemContract = new GuessedItemContract
            (
                guessedItem.description,
                guessedItem.existingQuantity,
                guessedItem.itemId,
                guessedItem.scannedBarcode,
                actionConverter.Convert(guessedItem.action)
            );

            return guessedItemContract;
        }
    }
}
