/*
 * View models for the admin order screen: a title header, a status with failure variants, and a
 * list of recommended items, all under one abstract base so they can be held together in one
 * collection. The title model turns its optional trust label into display text and an enum with a
 * fallback. The scale-error variant maps each known scale error to a localization key. The status
 * variants pass a filter status to the shared base, which defaults to FailedValidation when the
 * caller gives none.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    /// <summary>
    /// Marker base with a protected constructor, so only the subclasses below can be created.
    /// </summary>
    public abstract class AdminOrderBaseModel
    {
        protected AdminOrderBaseModel()
        {
        }
    }

    public class AdminOrderTitleModel : AdminOrderBaseModel
    {
        public int totalItemNumber;
        public double totalItemPrice;
        public OrderScore orderScore;
        public double customerTrustLevel;
        /// <summary>
        /// Null when no trust label is known; the two getters below each give their own fallback
        /// for that case.
        /// </summary>
        public TrustLabel? trustLabel;

        public AdminOrderTitleModel(
            int totalItemNumber,
            double totalItemPrice,
            OrderScore orderScore,
            double customerTrustLevel,
            TrustLabel? trustLabel)
        {
            this.totalItemNumber = totalItemNumber;
            this.totalItemPrice = totalItemPrice;
            this.orderScore = orderScore;
            this.customerTrustLevel = customerTrustLevel;
            this.trustLabel = trustLabel;
        }

        /// <summary>
        /// Returns an empty string when there is no label. Otherwise the enum name is lowercased
        /// and appended to a fixed prefix to form the localization key, so NewUser looks up
        /// "adminStatusTrustLabel_newuser".
        /// </summary>
        public String getTrustLabel()
        {
            if (trustLabel == null)
            {
                return "";
            }

            return LanguageUtils.LocalizedString("adminStatusTrustLabel_" + trustLabel.ToString().ToLower());
        }

        /// <summary>
        /// Substitutes NewUser when the label is null, so callers always get a concrete enum value.
        /// </summary>
        public TrustLabel getTrustLabelEnum(){

            return trustLabel ?? TrustLabel.NewUser;
        }

    }

    public class AdminOrderStatusModel : AdminOrderBaseModel
    {
        public OrderFilterStatus status;

        public AdminOrderStatusModel(OrderFilterStatus status)
        {
            this.status = status;
        }
    }

    public class AdminOrderStatusFailedModel : AdminOrderStatusModel
    {
        public int failedAttemptNum;
        public double overUnder;

        /// <summary>
        /// Only the numbers are stored here; the status goes to the base and defaults to
        /// FailedValidation.
        /// </summary>
        public AdminOrderStatusFailedModel(int failedAttemptNum, double overUnder, OrderFilterStatus status = OrderFilterStatus.FailedValidation) : base(status)
        {
            this.failedAttemptNum = failedAttemptNum;
            this.overUnder = overUnder;
        }
    }

    public class AdminOrderStatusUnreliableSamplesModel : AdminOrderStatusModel
    {
        OrderOverallStatus status = OrderOverallStatus.Failed_With_Unreliable_Samples;
        public AdminOrderStatusUnreliableSamplesModel(OrderFilterStatus status = OrderFilterStatus.FailedValidation) : base(status)
        {
            
        }
    }

    public class AdminOrderStatusFailedWithScaleErrorModel : AdminOrderStatusModel
    {
        public int failedAttemptNum;
        public ScaleError? error;
        OrderOverallStatus status = OrderOverallStatus.Failed_With_Scale_Error;

        public AdminOrderStatusFailedWithScaleErrorModel(int failedAttemptNum, ScaleError? error, OrderFilterStatus status = OrderFilterStatus.FailedValidation) : base(status)
        {
            this.failedAttemptNum = failedAttemptNum;
            this.error = error;
        }

        /// <summary>
        /// Each of the four known ScaleError values selects its own localization key. A null error,
        /// or a value not listed in the switch, leaves the key empty, and that empty key is still
        /// passed to the localizer.
        /// </summary>
        public string getScaleErrorText()
        {
            string errorKey = "";
            
            if(error != null) {
                switch(error) {
                case ScaleError.ScaleUnreachable:
                    {
                        errorKey = "scaleErrorUnreachable";
                        break;
                    }
                case ScaleError.ScaleOverWeight:
                    {
                        errorKey = "scaleErrorOverWeight";
                        break;
                    }
                case ScaleError.ScaleUnstable:
                    {
                        errorKey = "sclaeErrorUnstable";
                        break;
                    }
                case ScaleError.ScaleZeroWeight:
                    {
                        errorKey = "scaleErrorZeroWeight";
                        break;
                    }
                }
            }


            return LanguageUtils.LocalizedString(errorKey);
        }
    }

    public class AdminOrderStatusTabRecommndedItemsModel : AdminOrderBaseModel 
    {
        /// <summary>
        /// The list reference is stored as given, without copying.
        /// </summary>
        public List<GuessedItem> guessedItems;

        public AdminOrderStatusTabRecommndedItemsModel(List<GuessedItem> guessedItems)
        {
            this.guessedItems = guessedItems;
        }
    }
}
