/*
 * Converts item errors between ItemErrorContract and ItemErrorDto, one at a time or as lists. Each
 * list overload calls the matching single-item overload for every element. Barcode, error,
 * description, image name and error code are copied without any change.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ItemErrorConverter
    {
        /// <summary>
        /// Null returns null and empty returns empty. Null entries are skipped, so the result may
        /// be shorter than the input.
        /// </summary>
        public List<ItemErrorDto> Convert(List<ItemErrorContract> itemErrorContracts)
        {
            if(itemErrorContracts == null)
            {
                return null;
            }

            var itemErrors = new List<ItemErrorDto>();

            foreach(var itemErrorContract in itemErrorContracts)
            {
                var itemError = Convert(itemErrorContract);
                // Only a null element produces null here, so this removes null elements and drops
                // no real errors.
                if(itemError != null)
                {
                    itemErrors.Add(itemError);
                }
            }

            return itemErrors;
        }

        public List<ItemErrorContract> Convert(List<ItemErrorDto> itemErrors)
        {
            if(itemErrors == null)
            {
                return null;
            }

            var itemErrorContracts = new List<ItemErrorContract>();

            foreach(var itemError in itemErrors)
            {
                var itemErrorContract = Convert(itemError);
                if(itemErrorContract != null)
                {
                    itemErrorContracts.Add(itemErrorContract);
                }
            }

            return itemErrorContracts;
        }

        /// <summary>
        /// A null contract returns null, which is how the list overload identifies entries to drop.
        /// </summary>
        public ItemErrorDto Convert(ItemErrorContract itemErrorContract)
        {
            if(itemErrorContract == null)
            {
                return null;
            }

            // The five fields are passed positionally in the same order in both directions, so the
            // two constructors must keep matching parameter orders.
            var itemError = new ItemErrorDto
            (
                itemErrorContract.barcode,
                itemErrorContract.error,
                itemErrorContract.description,
                itemErrorContract.imageName,
                itemErrorContract.errorCode
            );

            return itemError;
        }

        public ItemErrorContract Convert(ItemErrorDto itemError)
        {
            if(itemError == null)
            {
                return null;
            }

            var itemErrorContract = new ItemErrorContract
            (
                itemError.barcode,
                itemError.error,
                itemError.description,
                itemError.imageName,
                itemError.errorCode
            );

            return itemErrorContract;
        }
    }
}
