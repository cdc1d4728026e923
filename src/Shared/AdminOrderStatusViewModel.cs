/*
 * Builds the ordered list of models for an admin order status tab. setupData clears models, falls
 * back to the current order, and adds a title model with the order score and shopper trust values.
 * It then adds either one filter-status model, or, when failure validations are found,
 * failed-status models chosen by overall status, followed by optional pending-approval and
 * recommended-items models. Both overallStatus overloads go through OrderOverallStatusConverter on
 * an OrderHeaderType. GetOrderScore prefers a weight-data extender validator's score and otherwise
 * uses the order's reliability score.
 */
using System.Collections.Generic;
using Shared.MivaLin.Model;


namespace Shared
{
    /// <summary>
    /// Admin order details view model.
    /// </summary>
    public class AdminOrderStatusViewModel : BaseViewModel
    {
        /// <summary>
        /// The orderStatus converter.
        /// </summary>
        private OrderOverallStatusConverter statusConverter = new OrderOverallStatusConverter();

        /// <summary>
        /// Gets the models.
        /// </summary>
        /// <value>The models.</value>
        public List<AdminOrderBaseModel> models
        {
            // The list instance is created once in the constructor and then cleared and refilled,
            // so bound views keep the same reference.
            get;
            private set;
        }

        /// <summary>
        /// Get order's overal status from a NEW order OrderHeaderType.
        /// The most safe way to do a status checking.
        /// </summary>
        /// <returns>The overal status.</returns>
        /// <param name="orderHeaderType">Order header type.</param>
        public OrderOverallStatus overallStatus(OrderHeaderType orderHeaderType)
        {
            return statusConverter.convertOverallStatus(orderHeaderType);
        }

        /// <summary>
        /// get order's overal status.
        /// </summary>
        /// <returns>The overal status.</returns>
        /// <param name="smartOrder">Smart order.</param>
        public OrderOverallStatus overallStatus(SmartOrder smartOrder)
        {
            // Wrapping the order in a header type makes this overload give the same result as the
            // header overload for the same order.
            OrderHeaderType orderHeaderType = new OrderHeaderType(smartOrder);
            return overallStatus(orderHeaderType);
        }

        /// <summary>
        /// Constructs an instance of the <see cref="AdminOrderStatusViewModel"/> class.
        /// </summary>
        public AdminOrderStatusViewModel()
        {
            this.models = new List<AdminOrderBaseModel>();
        }

        /// <summary>
        /// Setups the order.
        /// </summary>
        /// <param name="order">Order.</param>
        public void setupData(SmartOrder order = null)
        {

            // Clearing first means that a missing order leaves models empty instead of stale.
            this.models.Clear();

            if (order == null)
            {
                order = GetSmartOrder();
                if (order == null)
                {
                    // If neither the caller nor the lifecycle manager supplies an order, models
                    // stays empty.
                    return;
                }
            }

            // compute order score
            OrderScore orderScore = GetOrderScore(order);

            // The title is added first and the status models after it; list order is display
            // order.
            this.models.Add(new AdminOrderTitleModel(order.totalItems, order.totalPrice, orderScore, ShopperUtils.getTrustScore(), ShopperUtils.getTrustLabel()));

            this.addStatusModel(order);

        }

        /// <summary>
        /// Adds the status model.
        /// </summary>
        /// <param name="order">Order.</param>

        private void addStatusModel(SmartOrder order)
        {
            var orderheadertype = new OrderHeaderType(order);
            OrderFilterStatus filterStatus = OrderFilterStatus.All;
            // The initial All is overwritten immediately by the header's own filter status.
            filterStatus = orderheadertype.GetFilterStatus();
            // Failed validations get detailed models; every other order gets a single status
            // model.
            if (orderheadertype.CheckFailureValidations())
            {
                this.setupFailedStatus(orderheadertype, order);
            }
            else
            {
                // orderHeader uses validationresult by default
                this.models.Add(new AdminOrderStatusModel(filterStatus));
            }
        }

        private void setupFailedStatus(OrderHeaderType orderHeader, SmartOrder order)
        {
            // get valid result for paframeter
            int scanErrorCount = orderHeader.validation.details.Length;


            MivaLin.Model.ValidatorResult gaussValidatorResult = this.getGaussianValidatorResult(order);
            double weightGap = 0;
            if (gaussValidatorResult != null && gaussValidatorResult is GaussianValidatorResult)
            {
                // The gap is realWeight minus grossWeight: real 10.5 and gross 10.0 give 0.5. It
                // stays 0 when there is no Gaussian result.
                weightGap = (gaussValidatorResult as GaussianValidatorResult).realWeight - (gaussValidatorResult as GaussianValidatorResult).grossWeight;
            }

            OrderOverallStatus overAllStatus = this.overallStatus(orderHeader);

            // An overall status not listed adds no failed model, but the pending-approval and
            // recommended-items checks below still run.
            switch (overAllStatus) // failed validation condition contain different combination of sub status 
            {
                case OrderOverallStatus.Failed_With_Weight_Gap:
                    {
                        this.models.Add(new AdminOrderStatusFailedModel(scanErrorCount, weightGap, OrderFilterStatus.FailedValidation));
                    }
                    break;

                case OrderOverallStatus.Failed_Without_Weight_Gap:
                    {
                        // This case passes 0 for the gap even if a Gaussian result produced one.
                        this.models.Add(new AdminOrderStatusFailedModel(scanErrorCount, 0, OrderFilterStatus.FailedValidation));
                    }
                    break;

                case OrderOverallStatus.Failed_With_Unreliable_Samples:
                    {
                        this.models.Add(new AdminOrderStatusFailedModel(scanErrorCount, weightGap, OrderFilterStatus.FailedValidation));
                        // Unreliable samples add a second model next to the failed model.
                        this.models.Add(new AdminOrderStatusUnreliableSamplesModel(OrderFilterStatus.FailedValidation));
                    }
                    break;

                case OrderOverallStatus.Failed_With_Scale_Error:
                    {
                        List<ValidationData> validationData = orderHeader.validation.lastValidation.validationData;
                        // The scale error comes from the last validationData entry, so that list
                        // must be non-empty. The error itself may be null.
                        ScaleError? lastScaleError = validationData[validationData.Count - 1].scaleResponse.error;
                        this.models.Add(new AdminOrderStatusFailedWithScaleErrorModel(scanErrorCount, lastScaleError, OrderFilterStatus.FailedValidation));
                    }
                    break;

            }
            var modelInspector = SmartResolver.GetInstance<IInterventionModelInspector>();
            // The count is recalculated for this order before it is read.
            modelInspector.CalculateUnapprovedInterventionCount(order);
            if (modelInspector.UnapprovedInterventionCount > 0)
            {
                this.models.Add(new AdminOrderStatusModel(OrderFilterStatus.PendingApproval));
            }
            // The null-conditional chain turns a missing last validation into null, which the
            // check below skips.
            List<GuessedItem> possibleMissingItems = orderHeader.validation?.lastValidation?.possibleMissingItems;

            if (possibleMissingItems != null && possibleMissingItems.Count > 0)
            {
                this.models.Add(new AdminOrderStatusTabRecommndedItemsModel(possibleMissingItems));
            }
        }

        public OrderScore GetOrderScore(SmartOrder smartOrder)
        {
            var orderScore = new OrderScore();

            // Only the first weight-data extender result counts. It returns early with the
            // risk-score title key and its score cast to int.
            if (smartOrder.validation.lastValidation?.validatorResults != null)
            {
                foreach (MivaLin.Model.ValidatorResult validatorResult in smartOrder.validation.lastValidation?.validatorResults)
                {
                    if (validatorResult is WeightDataExtenderValidatorResult)
                    {
                        orderScore.orderScoreTitleKey = "adminOrderStatusTabOrderRiskScore";
                        orderScore.score = (int)validatorResult.score;
                        return orderScore;
                    }
                }
            }
            // Fallback: the plain order-score key with the order's reliability score, which needs
            // smartOrder.score to be set.
            orderScore.orderScoreTitleKey = "adminOrderStatusTabOrderScore";

            orderScore.score = smartOrder.score.reliability;

            return orderScore;
        }

        public MivaLin.Model.ValidatorResult getGaussianValidatorResult(SmartOrder order)
        {
            MivaLin.Model.ValidatorResult gaussValidatorResult = null;

            // Returns the first Gaussian validator result, or null if there is none.
            foreach (MivaLin.Model.ValidatorResult validatorResult in order.validation?.lastValidation?.validatorResults)
            {
                if (validatorResult is GaussianValidatorResult)
                {
                    gaussValidatorResult = validatorResult;
                    break;
                }
            }

            return gaussValidatorResult;
        }



    }
}
