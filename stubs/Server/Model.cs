// Stands in for the backend's data: the seed read from data.json, and the devices, orders and samples kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace MivaLin.Server
{
    /// <summary>A business answer: HTTP 200 with header.status "Error" or "Warning", its level (the status unless given) and the code the client maps.</summary>
    public class Biz : Exception
    {
        public int Code; public string Status, Level; public object Extra; public string Description;
        public Biz(int code, string message, string status = "Error", object extra = null, string description = null, string level = null) : base(message)
        { Code = code; Status = status; Level = level ?? status; Extra = extra; Description = description ?? message; }
    }

    public class Deposit { public string Barcode, Description; public double Price; }
    public class Promo { public long Id; public int Min; public double Price; public string Description; }
    public class Sample { public long Id; public double Weight; public long? SamplerId; public string ItemId; public bool Outlier; public long LastUpdateTime; }
    public class Item
    {
        public string Id, Barcode, Name, Description, Type = "Item";
        public double? Price; public double Weight, StdDev; public bool Weighted, Bag; public int Age;
        public Deposit Deposit; public Promo Promo; public List<Sample> Samples = new List<Sample>();
    }
    public class StoreD
    {
        public long Id; public string Code, Name, Address, ManagerName, WifiName, ValidationAction;
        public bool IsOrderingInactive, AdminServiceInactive, AllowPriceOverride, AllowDepartmentSale, AllowResendingOrderToPOS;
        public double ItemMaxAllowedWeight; public List<string> PaymentOptions;
    }
    public class Dept { public long Id; public string Name; public bool Saleable; public long DepartmentSequence; }
    public class CartD { public long Id; public string Barcode, Type; public double Weight; public long StoreId; }
    public class Oper { public long Id; public string UserName, Name, Password; public List<string> Roles; public bool Disabled, Expired; }
    public class Box { public long Id; public string Barcode, Qr, Description; public long StoreId; public double? Weight; public double MaxWeight, MinWeight; public bool Online = true; }
    public class Reason { public int Id; public string Value; public int Priority; }
    public class Data
    {
        public string EulaVersion, MinAppVersion, LatestAppVersion; public bool EulaRequired; public JsonObject Config;
        public List<StoreD> Stores; public List<Dept> Departments; public List<Item> Items; public Dictionary<string, List<string>> LinkedItems;
        public List<CartD> Carts; public List<Oper> Operators; public List<Box> Boxes; public List<string> Stations; public List<Reason> OverrideReasons;
        public List<string> MissingRoutes; // routes an older backend does not have: answered 404
    }

    public class Device { public long Id; public string Uuid, AppVersion, DeviceType, ApprovedEula; public long? OrderId; }
    public class Shopper { public long Id; public string CustomerId, ApprovedEula; }
    public class Line { public long Id; public string Barcode; public Item Item; public int Qty; public double Weight; public int Type; public double? Override; public long Time; public JsonNode Entry; }
    public class Interv { public long Id; public string Name; public bool Approved, ApprovalRequired = true; public string ApproverId, Message; public int Age; public List<Line> Lines; public List<object> Errors; }
    public class Order
    {
        public long Id; public Device Device; public StoreD Store; public string Status = "Active", MemberId; public bool Pushed; public long? CheckoutTime, OperatorId;
        public List<CartD> Carts = new List<CartD>(); public List<Line> Lines = new List<Line>(); public List<object> Errors = new List<object>();
        public List<object> Validations = new List<object>(); public List<Interv> Interventions = new List<Interv>(); public int FailedValidations; public List<double> Readings = new List<double>();
        public double? Rank; public string RateText, Override; public JsonNode Invoice;
    }

    /// <summary>The shop's state and its rules: prices and totals, carts, validation, interventions.</summary>
    public class Shop
    {
        public Data D; public List<Device> Devices = new List<Device>(); public Dictionary<string, Device> Tokens = new Dictionary<string, Device>();
        public List<Shopper> Shoppers = new List<Shopper>(); public List<Order> Orders = new List<Order>();
        long seq = 1000;
        public long Next() => ++seq;
        public static readonly string[] Open = { "Active", "Validated", "Locked", "Pending" };
        public static double R(double v) => Math.Round(v, 2, MidpointRounding.AwayFromZero);
        /// <summary>Grams (kept here) as the kilograms the app reads carts, boxes, bags and sampling weights in.</summary>
        public static double Kg(double grams) => Math.Round(grams / 1000, 6);
        public static long Now() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public Shop(Data d) { D = d; }

        public Device DeviceByUuid(string uuid, string appVersion = null)
        {
            var dev = Devices.FirstOrDefault(x => x.Uuid == uuid);
            if (dev == null) Devices.Add(dev = new Device { Id = Devices.Count + 1, Uuid = uuid });
            if (appVersion != null) dev.AppVersion = appVersion;
            return dev;
        }
        public string Token(Device dev) { var t = Guid.NewGuid().ToString("N"); Tokens[t] = dev; return t; }
        public Device DeviceById(long id) => Devices.FirstOrDefault(x => x.Id == id);
        public Oper Operator(long id) => D.Operators.FirstOrDefault(o => o.Id == id) ?? throw new Biz(408, "User not found");
        public StoreD Store(long id) => D.Stores.FirstOrDefault(s => s.Id == id) ?? throw new Biz(305, "Store not found");
        public Order Find(long id) => Orders.FirstOrDefault(o => o.Id == id) ?? throw new Biz(202, "Order not found");
        public Order Active(Device dev) => dev?.OrderId is long id ? Orders.FirstOrDefault(o => o.Id == id && Open.Contains(o.Status)) : null;
        public Shopper ShopperOf(Order o) => o.MemberId == null ? null : Shoppers.FirstOrDefault(s => s.CustomerId == o.MemberId);
        public CartD Cart(string barcode) => D.Carts.FirstOrDefault(c => c.Barcode == barcode);
        public Box Box(string key) => D.Boxes.FirstOrDefault(b => b.Barcode == key || b.Qr == key || b.Id.ToString() == key);

        public static bool Older(string v, string min)
        {
            if (string.IsNullOrEmpty(v) || string.IsNullOrEmpty(min)) return false;
            int[] a = v.Split('.').Select(p => int.TryParse(p, out var n) ? n : 0).ToArray(), b = min.Split('.').Select(p => int.TryParse(p, out var n) ? n : 0).ToArray();
            for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                int x = i < a.Length ? a[i] : 0, y = i < b.Length ? b[i] : 0;
                if (x != y) return x < y;
            }
            return false;
        }

        // ---------- items and prices ----------
        /// <summary>Finds the item for a scanned barcode; weighted barcodes (13 digits starting with 2) carry the grams in digits 8-12.</summary>
        public Item ItemFor(string barcode, out double grams)
        {
            grams = 0;
            if (string.IsNullOrEmpty(barcode)) return null;
            var it = D.Items.FirstOrDefault(i => i.Barcode == barcode && !i.Weighted);
            if (it != null) return it;
            if (barcode.Length == 13 && barcode.StartsWith("2"))
            {
                it = D.Items.FirstOrDefault(i => i.Weighted && barcode.StartsWith(i.Barcode));
                if (it != null) grams = double.Parse(barcode.Substring(7, 5));
            }
            return it;
        }

        public (double unit, double qp, double dep, double rew, double gross, double total) Price(Line l)
        {
            double unit = l.Override ?? l.Item.Price ?? 0;
            double qp = R(l.Type == 1 ? unit * l.Weight / 1000 : unit * l.Qty);
            double dep = R((l.Item.Deposit?.Price ?? 0) * (l.Type == 1 ? 1 : l.Qty));
            var p = l.Item.Promo; double rew = 0;
            if (p != null && l.Override == null && p.Min > 0) rew = Math.Max(0, R(Math.Floor(l.Qty / (double)p.Min) * (p.Min * unit - p.Price)));
            return (unit, qp, dep, rew, R(qp + dep), R(qp + dep - rew));
        }

        public (double avg, double std, int n) Stats(Item it)
        {
            var ok = it.Samples.Where(s => !s.Outlier).ToList();
            if (ok.Count < 3) return (it.Weight, it.StdDev, ok.Count);
            double avg = ok.Average(s => s.Weight);
            return (R(avg), R(Math.Sqrt(ok.Average(s => (s.Weight - avg) * (s.Weight - avg)))), ok.Count);
        }
        /// <summary>Marks samples far from the median (beyond 3 robust deviations, at least 5% of it) as outliers once there are four.</summary>
        public void Outliers(Item it)
        {
            foreach (var s in it.Samples) s.Outlier = false;
            if (it.Samples.Count < 4) return;
            double Median(IEnumerable<double> v) { var a = v.OrderBy(x => x).ToArray(); return a.Length % 2 == 1 ? a[a.Length / 2] : (a[a.Length / 2 - 1] + a[a.Length / 2]) / 2; }
            double m = Median(it.Samples.Select(s => s.Weight)), mad = Median(it.Samples.Select(s => Math.Abs(s.Weight - m)));
            foreach (var s in it.Samples) s.Outlier = Math.Abs(s.Weight - m) > Math.Max(3 * 1.4826 * mad, 0.05 * m);
        }

        public Order NewOrder(Device dev, StoreD store)
        {
            if (store.IsOrderingInactive) throw new Biz(207, "Ordering is inactive in this store");
            var o = new Order { Id = Next(), Device = dev, Store = store };
            Orders.Add(o); dev.OrderId = o.Id;
            return o;
        }

        public void Modifiable(Order o, bool admin)
        {
            if (o.Status == "Paid") throw new Biz(219, "The order was already paid");
            if (!Open.Contains(o.Status)) throw new Biz(222, "The order is not operative");
            if (!admin && o.Status != "Active") throw new Biz(201, "The order can no longer be changed");
        }

        // The shopper picks bags on the payment screen, after the order was validated.
        static bool BagAfterValidation(Order o, Item it) => o.Status == "Validated" && it?.Bag == true;

        /// <summary>Adds a scan to the order; unit items with the same barcode share one line.</summary>
        public void AddScan(Order o, string barcode, int qty, JsonNode entry, bool admin = false)
        {
            Modifiable(o, admin || BagAfterValidation(o, ItemFor(barcode, out _)));
            if (D.LinkedItems != null && barcode != null && D.LinkedItems.TryGetValue(barcode, out var linked))
                throw new Biz(118, "Choose the item", "Warning", new { order = OrderJson(o), linkedItems = linked.Select(b => ItemFor(b, out _)).Where(i => i != null)
                    .Select(i => new { barcode = i.Barcode, itemId = i.Id, description = i.Name, units = 1 }) }, "This barcode belongs to several items");
            var it = ItemFor(barcode, out double grams) ?? throw new Biz(102, "Item not found", description: "No item has the barcode " + barcode);
            if (qty == 0) qty = 1;
            if (it.Weighted)
            {
                if (grams <= 0) throw new Biz(107, "Weighted item without weight");
                if (o.Store.ItemMaxAllowedWeight > 0 && grams > o.Store.ItemMaxAllowedWeight) throw new Biz(120, "Item is too heavy");
                o.Lines.Add(new Line { Id = Next(), Barcode = barcode, Item = it, Qty = 1, Weight = grams, Type = 1, Time = Now(), Entry = entry?.DeepClone() });
                return;
            }
            var line = o.Lines.FirstOrDefault(l => l.Type == 0 && l.Barcode == barcode);
            if (line == null) o.Lines.Add(line = new Line { Id = Next(), Barcode = barcode, Item = it, Type = 0, Time = Now(), Entry = entry?.DeepClone() });
            line.Qty += qty; line.Weight = it.Weight * line.Qty;
            if (line.Qty <= 0) o.Lines.Remove(line);
        }

        public void Remove(Order o, string barcode, int qty, long? lineId, bool admin = false)
        {
            var line = o.Lines.FirstOrDefault(l => lineId != null ? l.Id == lineId : l.Barcode == barcode);
            Modifiable(o, admin || BagAfterValidation(o, line?.Item));
            if (line == null) throw new Biz(102, "Item is not in the order");
            line.Qty -= qty <= 0 ? line.Qty : qty;
            if (line.Qty <= 0 || line.Type != 0) o.Lines.Remove(line); else line.Weight = line.Item.Weight * line.Qty;
        }

        // ---------- carts ----------
        public Order ScanCart(Device dev, long? orderId, string barcode, int action)
        {
            var cart = Cart(barcode) ?? throw new Biz(301, "Cart not found", description: "No cart has the barcode " + barcode);
            var o = orderId is long id ? Find(id) : Active(dev);
            if (action == 2)
            {
                if (o == null || !o.Carts.Remove(cart)) throw new Biz(211, "The cart is not on the order");
                return o;
            }
            var other = Orders.FirstOrDefault(x => x != o && Open.Contains(x.Status) && x.Carts.Contains(cart));
            if (other != null) throw new Biz(208, "The cart is used by another order");
            if (o == null) o = NewOrder(dev, Store(cart.StoreId));
            Modifiable(o, false);
            if (cart.StoreId != o.Store.Id) throw new Biz(307, "The cart belongs to another store");
            if (o.Carts.Contains(cart)) throw new Biz(209, "The cart is already on your order", "Warning", new { order = OrderJson(o) });
            if (action == 0) o.Carts.Clear();
            int max = (int?)D.Config["maxCartNum"] ?? 1;
            if (o.Carts.Count >= max) throw new Biz(210, "Too many carts", description: "An order can hold at most {maxCartNumber} carts");
            if (o.Carts.Any(c => c.Type != cart.Type)) throw new Biz(314, "An order can't mix cart types", description: "Use one {0} type only");
            o.Carts.Add(cart);
            return o;
        }

        // ---------- validation and interventions ----------
        /// <summary>Compares what the order should weigh (items and cart tare) with what the box's scale reads, and applies the intervention rules.</summary>
        public Order Validate(Order o, string wave, bool reValidate, int cartNumber = 0)
        {
            if (o.Status == "Paid") throw new Biz(219, "The order was already paid");
            if (!Open.Contains(o.Status)) throw new Biz(222, "The order is not operative");
            if (o.Lines.Count == 0) throw new Biz(217, "The order has no items");
            o.Errors = o.Lines.Where(l => l.Item.Price == null && l.Override == null)
                .Select(l => (object)new { barcode = l.Barcode, error = "PriceNotFound", description = l.Item.Name + ": no price", imageName = (string)null, errorCode = 109 }).ToList();
            // Lines that can't be sold (no price) leave the order and are reported once, as order/sync reports the scans it can't add.
            if (o.Errors.Count > 0) { o.Lines.RemoveAll(l => l.Item.Price == null && l.Override == null); return o; }
            if (o.Status != "Active") return o;
            double expected = 0, variance = 0;
            foreach (var l in o.Lines)
            {
                var (avg, std, _) = Stats(l.Item);
                expected += l.Type == 1 ? l.Weight : avg * l.Qty; variance += l.Type == 1 ? 0 : std * std * l.Qty;
            }
            expected += o.Carts.Sum(c => c.Weight);
            double tol = 3 * Math.Sqrt(variance) + 0.02 * expected + 20;
            string status = "SKIPPED", reason = "Okay", scaleError = null; double? measured = null;
            var missing = new List<object>();
            if (!string.IsNullOrEmpty(wave))
            {
                // A cart barcode scanned where the box's code belongs, or a cart number beyond the order's carts: the order comes back with the warning.
                var asCart = Box(wave) == null ? Cart(wave) : null;
                if (asCart != null && Orders.Any(x => x != o && Open.Contains(x.Status) && x.Carts.Contains(asCart)))
                    throw new Biz(208, "This cart belongs to another order", "Warning", new { order = OrderJson(o) });
                if (asCart != null || cartNumber > Math.Max(1, o.Carts.Count)) throw new Biz(318, "Invalid cart", "Warning", new { order = OrderJson(o) });
                var box = Box(wave) ?? throw new Biz(302, "Not a wave code");
                if (!box.Online) throw new Biz(306, "The box can't be reached");
                // Several carts are weighed one at a time (cartNumber 1..n); no reading set: each cart reads its tare and its share of what was scanned.
                int n = Math.Max(1, o.Carts.Count), k = Math.Max(1, cartNumber);
                double tare = o.Carts.Count >= k ? o.Carts[k - 1].Weight : 0, reading = box.Weight ?? tare + (expected - o.Carts.Sum(c => c.Weight)) / n;
                // The scale reads less than the cart alone (the cart is not on it), or just the empty cart while the order holds items.
                if (tare > 0 && reading > 0 && reading < tare - 20) throw new Biz(316, "The cart was not placed on the scale", "Warning", new { order = OrderJson(o) });
                if (tare > 0 && reading > 0 && Math.Abs(reading - tare) <= 20) throw new Biz(315, "The cart on the scale is empty", "Warning", new { order = OrderJson(o) });
                if (k == 1) o.Readings.Clear();
                o.Readings.Add(reading);
                if (k < n) throw new Biz(212, "Place the next cart on the scale", "Warning", new { order = OrderJson(o) });
                measured = o.Readings.Sum();
                double diff = measured.Value - expected;
                if (measured <= 0) { status = "FAILED"; reason = "ScaleZeroWeight"; scaleError = "ScaleZeroWeight"; }
                else if (measured > box.MaxWeight) { status = "FAILED"; reason = "ScaleOverWeight"; scaleError = "ScaleOverWeight"; }
                else if (Math.Abs(diff) <= tol) status = "PASSED";
                else
                {
                    status = "FAILED"; reason = diff > 0 ? "ValidationOverWeight" : "ValidationUnderWeight";
                    // Items that would explain the difference: to add (the catalogue's item id) or to remove (the order line's id, as a delete names it).
                    var guesses = diff > 0
                        ? D.Items.Where(i => !i.Weighted && i.Weight > 0).Select(i => (i, k: Math.Max(1, (int)Math.Round(diff / Stats(i).avg)), add: true, id: i.Id))
                        : o.Lines.Where(l => l.Type == 0).Select(l => (i: l.Item, k: Math.Min(l.Qty, Math.Max(1, (int)Math.Round(-diff / Stats(l.Item).avg))), add: false, id: l.Id.ToString()));
                    foreach (var g in guesses.OrderBy(g => Math.Abs(Math.Abs(diff) - g.k * Stats(g.i).avg)).Where(g => Math.Abs(Math.Abs(diff) - g.k * Stats(g.i).avg) <= tol).Take(3))
                        missing.Add(new { description = g.i.Name, existingQuantity = (long)o.Lines.Where(l => l.Item == g.i).Sum(l => l.Qty), itemId = g.id, scannedBarcode = g.i.Barcode, action = g.add ? "Add" : "Remove" });
                }
            }
            bool ok = status != "FAILED";
            double prob = ok ? 1 : R(Math.Max(0, 1 - Math.Abs((measured ?? expected) - expected) / Math.Max(expected, 1)));
            var gauss = new Dictionary<string, object> { ["@c"] = ".GaussianValidatorResult", ["probability"] = prob, ["score"] = prob, ["status"] = status, ["validationReason"] = reason,
                ["grossWeight"] = measured ?? expected, ["realWeight"] = R(expected), ["stdDev"] = R(Math.Sqrt(variance)) };
            o.Validations.Add(new { probability = prob, isSuccessfull = ok, possibleMissingItems = missing, possibleMissingCategories = new object[0],
                validationData = measured == null ? new object[0] : new object[] { new { weight = measured, scaleResponse = new { error = scaleError } } }, status, validatorResults = new[] { gauss } });
            if (!ok) { o.FailedValidations++; return o; }
            o.Status = "Validated";
            foreach (var l in o.Lines.Where(l => l.Item.Age > 0 && !o.Interventions.Any(i => i.Lines.Contains(l))))
                o.Interventions.Add(new Interv { Id = Next(), Name = "AgeRestrictionApprovalInterventionResult", Age = l.Item.Age, Lines = new List<Line> { l }, Message = "ageRestriction" });  // messages are the app's text keys (<message>_Title, <message>_Text)
            if (o.FailedValidations > 0 && !o.Interventions.Any(i => i.Name == "ScanningErrorsInterventionResult"))
                o.Interventions.Add(new Interv { Id = Next(), Name = "ScanningErrorsInterventionResult", ApprovalRequired = false, Lines = new List<Line>(), Message = "problematicItemsRestriction",
                    Errors = new List<object> { new { itemId = (string)null, scannedBarcode = wave, description = "Weight mismatch", numOccurrences = o.FailedValidations } } });
            if (Pending(o)) throw new Biz(206, "An operator must approve the order", "Warning", new { order = OrderJson(o) });
            return o;
        }
        public bool Pending(Order o) => o.Interventions.Any(i => i.ApprovalRequired && !i.Approved);

        // ---------- JSON shapes the client's contracts read ----------
        public object StoreJson(StoreD s) => s == null ? null : new
        {
            id = s.Id, code = s.Code, name = s.Name, address = s.Address, managerName = s.ManagerName, isOrderingInactive = s.IsOrderingInactive, wifiName = s.WifiName,
            mpConnectivityDetails = (object)null, paymentOptions = s.PaymentOptions.Select(p => new { paymentOptionsType = p }),
            validationConfiguration = new { action = s.ValidationAction }, handHeldDeviceConfiguration = new { allowAutomaticUpdates = false },
            advancedConfiguration = new { allowPriceOverride = s.AllowPriceOverride, allowdepartmentSale = s.AllowDepartmentSale, itemMaxAllowedWeight = s.ItemMaxAllowedWeight, allowResendingOrderToPOS = s.AllowResendingOrderToPOS },
            appSupportedCurrency = D.Config["supportedCurrencies"]?[0]
        };
        public object CartJson(CartD c) => c == null ? null : new { id = c.Id, barcode = c.Barcode, weight = Kg(c.Weight), store = StoreJson(D.Stores.FirstOrDefault(s => s.Id == c.StoreId)), type = c.Type };
        public object PromoJson(Item i) => i.Promo == null ? null : new { id = i.Promo.Id, description = i.Promo.Description, minimumQuantity = (double)i.Promo.Min, discountedPrice = i.Promo.Price, barcode = i.Barcode };
        public object SampleJson(Sample s) => SampleJson(s, g => g);
        public object SampleJson(Sample s, Func<double, double> unit) => new { id = s.Id, weight = unit(s.Weight), samplerId = s.SamplerId, itemId = s.ItemId, outlier = s.Outlier, lastUpdateTime = s.LastUpdateTime };
        public string Reliability(Item i) => i.Weighted ? "WEIGHTED" : Stats(i).n >= 10 ? "PERFECT" : Stats(i).n >= 3 || i.Weight > 0 ? "LIMITED" : "NONE";
        public object ItemJson(Item i)
        {
            var (avg, std, _) = Stats(i);
            var sig = new { vsc = (string)null, samples = i.Samples.Select(SampleJson), avgWeight = avg, stdDev = std, learnedReliability = Reliability(i) };
            return new { id = i.Id, type = i.Type, name = i.Name, description = i.Description ?? i.Name, barcode = i.Barcode, price = i.Price ?? 0, isOwn = false,
                dataExtenders = new object[0], signatureDataExtenders = new[] { sig }, weightSignature = sig, additionalIdentifiers = new object[0],
                promotions = i.Promo == null ? new object[0] : new[] { PromoJson(i) } };
        }
        // The app holds a scanned line's weight in kg, and only for a weighed line (a weight above 0 marks one).
        public object LineJson(Line l)
        {
            var p = Price(l);
            return new
            {
                id = l.Id, scanTime = l.Time, scannedBarcode = l.Barcode, item = ItemJson(l.Item), quantity = l.Qty, weight = l.Type == 1 ? l.Weight / 1000 : 0,
                promotions = l.Item.Promo == null ? new object[0] : new[] { PromoJson(l.Item) },
                rewards = p.rew > 0 ? new object[] { new { reductionPrice = p.rew, relatedPormotion = PromoJson(l.Item), relatedItems = new object[0] } } : new object[0],
                depositItem = l.Item.Deposit == null ? null : new { barcode = l.Item.Deposit.Barcode, description = l.Item.Deposit.Description, price = l.Item.Deposit.Price },
                hasDeposit = l.Item.Deposit != null, tagged = false, ageRestriction = l.Item.Age > 0, ageRestrictionValue = (double)l.Item.Age,
                salePrice = new { unitPrice = p.unit, grossPrice = p.gross, totalPrice = p.gross, priceOverriden = l.Override != null, quantityPrice = p.qp, depositPrice = p.dep, taxPrice = R(p.total * 17 / 117), reward = p.rew },
                entryMethod = l.Entry ?? JsonNode.Parse("{\"action\":\"SCANNED\",\"reason\":\"ORDER\"}"), type = l.Type, reliability = Reliability(l.Item)
            };
        }
        public object ShopperJson(Shopper s) => s == null ? null : new
        {
            id = s.Id, customerId = s.CustomerId, blocked = false, approvedEula = s.ApprovedEula, name = "Shopper " + s.Id,
            hasPaidTransaction = Orders.Any(o => o.MemberId == s.CustomerId && o.Status == "Paid"), returning = Orders.Count(o => o.MemberId == s.CustomerId) > 1,
            dataExtenders = new object[0], reliability = new { score = 80, label = "Good" }, tracked = false
        };
        public object AppUserJson(Device d, string token = null) => d == null ? null : new
        {
            id = d.Id, name = "Device " + d.Id, address = (string)null, email = (string)null, phone = (string)null, uuid = d.Uuid, customerBarcode = (string)null, appVersion = d.AppVersion, trustLevel = 3,
            member = new { id = d.Id, customer = d.Uuid, approvedEula = d.ApprovedEula, dataExtenders = new object[0] }, token
        };
        public object InterventionJson(Order o, Interv i)
        {
            var j = new Dictionary<string, object> { ["@c"] = "." + i.Name, ["id"] = i.Id, ["name"] = i.Name, ["approved"] = i.Approved, ["approverId"] = i.ApproverId, ["message"] = i.Message,
                ["orderId"] = o.Id, ["scannedItems"] = i.Lines.Select(LineJson).ToList(), ["arguments"] = null, ["approvalRequired"] = i.ApprovalRequired, ["triggered"] = true };
            if (i.Age > 0) j["age"] = (double)i.Age;
            if (i.Errors != null) j["productScanningErrors"] = i.Errors;
            return j;
        }
        // An order not validated yet carries an empty last validation (no samples): the app reads lastValidation.validationData unguarded.
        public object ValidationJson(Order o) => new { details = o.Validations, lastValidation = o.Validations.LastOrDefault() ?? (object)new { validationData = new object[0] } };
        public (double total, double gross, double disc, int count) Totals(Order o)
        {
            var ps = o.Lines.Select(Price).ToList();
            return (R(ps.Sum(p => p.total)), R(ps.Sum(p => p.gross)), R(ps.Sum(p => p.rew)), o.Lines.Sum(l => l.Type == 1 ? 1 : l.Qty));
        }
        public object OrderJson(Order o)
        {
            if (o == null) return null;
            var t = Totals(o);
            return new
            {
                id = o.Id, externalOrderId = (long?)null, memberId = o.MemberId, shopper = ShopperJson(ShopperOf(o)), appUser = AppUserJson(o.Device), store = StoreJson(o.Store),
                carts = o.Carts.Select(CartJson).ToList(), items = o.Lines.Select(LineJson).ToList(), itemErrors = o.Errors,
                totalPrice = t.total, totalGrossPrice = t.gross, totalDiscount = t.disc, totalItems = t.count, status = o.Status, pushed = o.Pushed, checkoutTime = o.CheckoutTime,
                score = new { reliability = (int?)90 },
                rewards = o.Lines.Where(l => Price(l).rew > 0).Select(l => new { reductionPrice = Price(l).rew, relatedPormotion = PromoJson(l.Item), relatedItems = new[] { LineJson(l) } }).ToList(),
                validation = ValidationJson(o), interventionResults = o.Interventions.Select(i => InterventionJson(o, i)).ToList()
            };
        }
        public object HeaderJson(Order o) => new
        {
            id = o.Id, status = o.Status, totalPrice = Totals(o).total, totalItems = Totals(o).count, validation = ValidationJson(o),
            interventionResults = o.Interventions.Select(i => InterventionJson(o, i)).ToList(), isActive = Open.Contains(o.Status)
        };
        public object UserJson(Oper u) => new { id = u.Id, systemRoles = u.Roles, userName = u.UserName, name = u.Name };
        public object BagJson(Item i) => new
        {
            id = (long?)null, scannedBarcode = i.Barcode, item = new { type = i.Type, id = i.Id, name = i.Name, description = i.Name, price = i.Price ?? 0, isOwn = false, barcode = i.Barcode, image = (string)null },
            scanTime = 0L, quantity = 0, weight = Kg(i.Weight), pos = 0, promotions = new object[0], rewards = new object[0], depositItem = (object)null, hasDeposit = false, tagged = false, ageRestriction = false,
            ageRestrictionValue = 0.0, salePrice = new { unitPrice = i.Price ?? 0, grossPrice = 0.0, totalPrice = 0.0, priceOverriden = false, quantityPrice = 0.0, depositPrice = 0.0, taxPrice = 0.0, reward = 0.0 },
            entryMethod = new { action = "SELECTED", reason = "ORDER" }, type = 0, reliability = (string)null, splittedQuantity = 0, adminVerificationQuantity = 0
        };
        public object SigHeader(Item i) { var (avg, std, n) = Stats(i); return new { id = i.Id, barcode = i.Barcode, description = i.Name, validSamplesCount = n, avgWeight = Kg(avg), stdDev = Kg(std) }; }
        public object SigSamples(Item i) { var (avg, std, n) = Stats(i); return new { id = i.Id, barcode = i.Barcode, description = i.Name, validSamplesCount = n, avgWeight = Kg(avg), stdDev = Kg(std), samples = i.Samples.Select(s => SampleJson(s, Kg)) }; }
    }
}
