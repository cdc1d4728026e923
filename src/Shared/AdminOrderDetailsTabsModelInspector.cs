/*
 * Holds the scanned items and intervention results for an admin order's detail tabs and publishes
 * changes through MvvmCross property notifications. Setting ScannedItems also points
 * SortedScannedItems at the same list, so the sorted view starts in scan order until SortItems
 * runs. Each sort copies ScannedItems into a new list and assigns that copy to SortedScannedItems.
 * The source keeps its order, and bound views get a fresh instance plus a change notification.
 * Clear empties both lists in place and raises no notifications.
 */
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Shared.MivaLin.Views.Converters;
using System.Linq.Expressions;
using System;

namespace Shared
{
    public class AdminOrderDetailsTabsModelInspector : MvxNotifyPropertyChanged, IAdminOrderDetailsTabsModelInspector
    {
        private List<ScannedItem> _scannedItems;
        public List<ScannedItem> ScannedItems
        {
            get
            {
                return _scannedItems;
            }

            set
            {
                this._scannedItems = value;
                // This assigns the same reference, not a copy. Until a sort runs, both properties
                // share one list, so emptying ScannedItems also empties SortedScannedItems.
                this.SortedScannedItems = value;
                RaisePropertyChanged(() => this.ScannedItems);
            }
        }

        private List<ScannedItem> _sortedScannedItems;
        public List<ScannedItem> SortedScannedItems
        {
            get
            {
                return _sortedScannedItems;
            }

            set
            {
                this._sortedScannedItems = value; 
                RaisePropertyChanged(() => this.SortedScannedItems);
            }
        }

        public void SortItems(ProductsFloatingSubmenuType type)
        {
            // A type with no matching case leaves SortedScannedItems unchanged.
            switch (type)
            {
                case ProductsFloatingSubmenuType.ScanOrder:
                    SortByScanOrder();
                    break;

                case ProductsFloatingSubmenuType.Reliability:
                    SortByReliability();
                    break;

                case ProductsFloatingSubmenuType.Price:
                    SortByPrice();
                    break;

                case ProductsFloatingSubmenuType.Alphabetically:
                    SortByAlphabetic();
                    break;
            }
        }

        /// <summary>
        /// Sort by Scan Order
        /// </summary>
        private void SortByScanOrder()
        {
            // Every sort needs ScannedItems to be set, because the List copy constructor throws
            // ArgumentNullException when given null.
            List<ScannedItem> _sortedItems = new List<ScannedItem>(this.ScannedItems);
            this.SortedScannedItems = _sortedItems;
        }

        private void SortByReliability()
        {
            List<ScannedItem> retVal = new List<ScannedItem>(this.ScannedItems);
            // Sorts ascending by the converter's reliability value cast to int. A new converter is
            // built for every comparison.
            retVal.Sort((a, b) =>
            {
                ReliabilityConverter conv = new ReliabilityConverter();
                var aReliability = conv.ConvertReliability(a);
                var bReliability = conv.ConvertReliability(b);
                return ((int)aReliability).CompareTo((int)bReliability);
            });
            this.SortedScannedItems = retVal;
        }

        private void SortByPrice()
        {
            var _sortedItems = new List<ScannedItem>(this.ScannedItems);
            // The comparer is reversed, so the order is descending: prices 2 and 5 sort as 5 then
            // 2. Equal prices compare as 0, and because List.Sort is unstable, items with equal
            // prices may not keep their scan order.
            _sortedItems.Sort((a, b) => ((a.price < b.price) ? 1 : ((a.price > b.price) ? -1 : 0)));
            this.SortedScannedItems = _sortedItems;
        }

        private void SortByAlphabetic()
        {
            List<ScannedItem> _sortedItems = new List<ScannedItem>(this.ScannedItems);
            _sortedItems.Sort((a, b) =>
            {
                ItemNameConverter itemConv = new ItemNameConverter();
                string nameA = itemConv.Convert(a.item);
                string nameB = itemConv.Convert(b.item);
                // string.Compare is culture-sensitive and places a null name before any non-null
                // name.
                return string.Compare(nameA, nameB);
            });
            this.SortedScannedItems = _sortedItems;
        }

        private List<AbstractInterventionResult> _interventionResults;
        public List<AbstractInterventionResult> InterventionResults
        {
            get
            {
                return _interventionResults;
            }

            set
            {
                this._interventionResults = value;
                RaisePropertyChanged(() => this.InterventionResults);
            }
        }

        public void Clear()
        {
            // The null-conditional skips a list that was never assigned. Clearing in place also
            // empties any other holder of the same instance.
            this.InterventionResults?.Clear();
            this.ScannedItems?.Clear();
        }
    }
}
