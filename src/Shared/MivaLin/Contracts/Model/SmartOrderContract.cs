/*
 * Defines the whole order record and a separate device record. SmartOrderContract gathers shopper,
 * legacy app user, store, carts, scanned items and item errors, together with totals, status, a
 * push flag, checkout time, score, rewards, validation and intervention results. DeviceContract
 * holds only a device id, uuid, token, app version and customer id.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model{
public class DeviceContract {
	public long id { get; set; }
	public string uuid { get; set; }
	public string token { get; set; }
	public string appVersion { get; set; }
	public string customerId { get; set; }
}

public class SmartOrderContract {
	public long id { get; set; }
	/// <summary>
	/// externalOrderId and checkoutTime are nullable while id is not, so an order with no external
	/// id or no checkout carries null in those fields.
	/// </summary>
	public long? externalOrderId {get;set;}
	public string memberId {get;set;}
	public ShopperContract shopper { get; set; }
	public AppUserContract appUser { get; set; }
	public StoreContract store { get; set; }
	public List<CartContract> carts {get;set;}
    public List<ScannedItemContract> items { get; set; }
    public List<ItemErrorContract> itemErrors { get; set; }

    /// <summary>
    /// Totals are plain doubles set by the producer; nothing in this class keeps them in line with
    /// items or rewards.
    /// </summary>
    public double totalPrice {get;set;}
    public double totalGrossPrice { get; set; }
    public double totalDiscount { get; set; }
    public int totalItems { get; set; }
	public OrderStatusContract status { get; set; }
	public bool pushed { get; set; }
    public long? checkoutTime { get; set; }
    public ScoreContract score { get; set; }
    public List<PriceReductionRewardContract> rewards { get; set; }
    public ValidationContract validation { get; set; }
    public List <AbstractInterventionResultContract> interventionResults { get; set; }

	public SmartOrderContract() {}

    /// <summary>
    /// Copies every argument to its property, with no checks and no totals computed from the lists.
    /// </summary>
    public SmartOrderContract(long id, long? externalOrderId, string memberId, ShopperContract shopper,
        AppUserContract appUser, StoreContract store, List<CartContract> carts, List<ScannedItemContract> items,
        List<ItemErrorContract> itemErrors, double totalPrice, double totalGrossPrice, double totalDiscount,
        int totalItems, OrderStatusContract status, bool pushed, long? checkoutTime, ScoreContract score,
        List<PriceReductionRewardContract> rewards, ValidationContract validation,
        List<AbstractInterventionResultContract> interventionResults) {
        this.id = id;
        this.externalOrderId = externalOrderId;
        this.memberId = memberId;
        this.shopper = shopper;
        this.appUser = appUser;
        this.store = store;
        this.carts = carts;
        this.items = items;
        this.itemErrors = itemErrors;
        this.totalPrice = totalPrice;
        this.totalGrossPrice = totalGrossPrice;
        this.totalDiscount = totalDiscount;
        this.totalItems = totalItems;
        this.status = status;
        this.pushed = pushed;
        this.checkoutTime = checkoutTime;
        this.score = score;
        this.rewards = rewards;
        this.interventionResults = interventionResults;
        this.validation = validation;
    }
}
}
