/*
 * Holds bindable state for the multiple-carts screen: whether rows are full width, the list of
 * cart rows, and whether there are carts. Each setter stores its value and raises change
 * notification even when the value is unchanged. IsFullRow starts true and HasCarts starts false.
 */
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Shared.MivaLin.Model;

namespace Shared
{
    public interface IMultipleCartsModelInspector
    {
        public bool IsFullRow { get; set; }

        public List<MultipleCartsRow> Carts { get; set; }

        public bool HasCarts { get; set; }
    }

    public class MultipleCartsModelInspector : MvxNotifyPropertyChanged, IMultipleCartsModelInspector
    {
        bool _hasCarts;

        private bool _isfullRow = true;

        /// <summary>
        /// Starts as an empty list rather than null, so Carts can be read before the first
        /// assignment.
        /// </summary>
        private List<MultipleCartsRow> _carts = new List<MultipleCartsRow>();

        public bool IsFullRow
        {
            get => _isfullRow;
            set{
                _isfullRow = value;
                RaisePropertyChanged(() => IsFullRow);
            }
        }
        public List<MultipleCartsRow> Carts
        {
            get => _carts;
            set
            {
                _carts = value;
                RaisePropertyChanged(() => Carts);
            }
        }

        public bool HasCarts
        {
            get => _hasCarts;
            set
            {
                _hasCarts = value;
                RaisePropertyChanged(() => HasCarts);
            }
        }
    }
}
