/*
 * Maps reason type contracts to ReasonType models with unchanged values. The list overload returns
 * null for a null list and leaves out null entries.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ReasonTypeConverter
    {
        public List<ReasonType> Convert(List<ReasonTypeContract> reasonTypeContracts)
        {
            if(reasonTypeContracts == null)
            {
                return null;
            }

            List<ReasonType> reasonTypes = new List<ReasonType>();
            foreach(ReasonTypeContract reasonTypeContract in reasonTypeContracts)
            {
                ReasonType reasonType = Convert(reasonTypeContract);
                if(reasonType != null)
                {
                    reasonTypes.Add(reasonType);
                }
            }

            return reasonTypes;
        }

        public ReasonType Convert(ReasonTypeContract reasonTypeContract)
        {
            if(reasonTypeContract == null)
            {
                return null;
            }
            // The id is passed last, after value, isSelected and priority, so the order has to
            // match the ReasonType constructor.
            return new ReasonType(reasonTypeContract.value, reasonTypeContract.isSelected, reasonTypeContract.priority, reasonTypeContract.id);
        }
    }
}
