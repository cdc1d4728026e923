/*
 * Carries the outcome of an order validation: probability, a success flag, guessed missing items
 * and categories, validator results, validation data, an optional status and a reason key. The raw
 * key is kept private; validationReadonKey exposes it unchanged and validationReason localizes it.
 * Everything, including the key, is serialized in a fixed order that Deserialize mirrors.
 */
using System;
using System.Collections.Generic;

using Shared.MivaLin.Model;

namespace Shared
{
    public class ValidationDetails : ISerializable, IDeserializable<ValidationDetails>
    {
        public double probability { get; set; }
        public bool isSuccessfull { get; set; }
        public List<GuessedItem> possibleMissingItems { get; set; }
        public List<GuessedCategory> possibleMissingCategories { get; set; }
        public List<Shared.MivaLin.Model.ValidatorResult> validatorResults { get; set; }
        public List<ValidationData> validationData { get; set; }
        public ValidationStatus? status { get; set; }

        private string _reason;

        /// <summary>
        /// Returns the stored key without localization or the "Unknown" fallback, so it can be
        /// null.
        /// </summary>
        public string validationReadonKey
        {
            get
            {
                return _reason;
            }
        }

        /// <summary>
        /// A null or empty key reads as the literal "Unknown"; otherwise the key is localized
        /// through LanguageUtils on every read.
        /// </summary>
        public string validationReason
        {
            get
            {
                if (String.IsNullOrEmpty(_reason))
                {
                    return "Unknown";
                }
                return getFormattedReason(_reason);
            }
            set
            {
                _reason = value;
            }
        }

        public ValidationDetails()
        {

        }

        /// <summary>
        /// possibleMissingCategories and the reason are not parameters, so both stay null after
        /// this constructor.
        /// </summary>
        public ValidationDetails(double probability, bool isSuccessfull, List<GuessedItem> possibleMissingItems, List<Shared.MivaLin.Model.ValidatorResult> validatorResults, List<ValidationData> validationData, ValidationStatus? status)
        {
            this.probability = probability;
            this.isSuccessfull = isSuccessfull;
            this.possibleMissingItems = possibleMissingItems;
            this.validatorResults = validatorResults;
            this.validationData = validationData;
            this.status = status;
        }

        private string getFormattedReason(string reason)
        {
           return LanguageUtils.LocalizedString(reason);
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteDouble(this.probability);
            serializer.WriteBoolean(this.isSuccessfull);
            serializer.WriteSerializableList(this.possibleMissingItems, flags);
            serializer.WriteSerializableList(this.possibleMissingCategories, flags);
            serializer.WriteSerializableList(this.validatorResults, flags);
            serializer.WriteSerializableList(this.validationData, flags);
            // A null status is written as -1; for example, no status is written as -1, and a
            // status with underlying value 2 is written as 2.
            serializer.WriteInt(this.status.HasValue ? (int)this.status.Value : -1);
            // The raw key is written, not the localized text, so a deserialized object localizes
            // it in the reader's current language.
            serializer.WriteString(this._reason);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.probability = deserializer.ReadDouble();
            this.isSuccessfull = deserializer.ReadBoolean();
            this.possibleMissingItems = deserializer.ReadDeserializableList<GuessedItem>();
            this.possibleMissingCategories = deserializer.ReadDeserializableList<GuessedCategory>();
            this.validatorResults = deserializer.ReadDeserializableList<Shared.MivaLin.Model.ValidatorResult>();
            this.validationData = deserializer.ReadDeserializableList<ValidationData>();
            
            // Negative values leave status unset; the cast does not check that a non-negative
            // value names a defined ValidationStatus member.
            int auxInt = deserializer.ReadInt();
            if (auxInt >= 0)
                this.status = (ValidationStatus)auxInt;

            this._reason = deserializer.ReadString();
        }
    }
}
