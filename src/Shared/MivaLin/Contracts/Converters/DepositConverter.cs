/*
 * Copies a deposit's barcode, description and price between the contract and domain shapes in
 * either direction. Null in gives null out, and no value is altered on the way.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class DepositConverter
    {
        public Deposit Convert(DepositContract depositContract)
        {
            if(depositContract == null)
            {
                return null;
            }

            var deposit = new Deposit(depositContract.barcode, depositContract.description, depositContract.price);

            return deposit;
        }

        public DepositContract Convert(Deposit deposit)
        {
            if(deposit == null)
            {
                return null;
            }

            var depositContract = new DepositContract(deposit.barcode, deposit.description, deposit.price);

            return depositContract;
        }
    }
}
