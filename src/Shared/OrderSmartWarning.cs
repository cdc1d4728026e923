/*
 * Pairs a warning with the order and shopper that ChangeOrderActionHandler.ReportWarning applies
 * once the user accepts.
 */
namespace Shared
{
    public class OrderSmartWarning : SmartWarning
    {
        public SmartOrder smartOrder { get; private set; }
        public Shopper shopper { get; private set; }

        public OrderSmartWarning(SmartWarning warning, SmartOrder smartOrder, Shopper shopper) : base(warning)
        {
            this.smartOrder = smartOrder;
            this.shopper = shopper;
        }
    }
}
