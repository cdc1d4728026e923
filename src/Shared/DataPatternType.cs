/*
 * Names the four data pattern kinds: item, cart, wave and order.
 */
namespace Shared
{
    public enum DataPatternType
    {
        Item, Cart, Wave, Order
    }
}
