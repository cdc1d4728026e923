// Stands in for the store's backend server: the HTTP routes the app's service agents call, answered from in-memory data
// seeded from data.json, plus publishing order events to the device's RabbitMQ queue.
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:PORT [--rabbit-port 5672] [--rabbit-user guest] [--rabbit-password guest] [--data FILE]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using MivaLin.Server;

// Content root is the build output folder, so data.json is read from beside the binary unless
// --data names another file.
var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();
var cfg = app.Configuration;
var log = app.Logger;
var opts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, IncludeFields = true };
var dataFile = cfg["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json");
var shop = new Shop(JsonSerializer.Deserialize<Data>(File.ReadAllText(dataFile), opts));
var broker = new Broker(int.Parse(cfg["rabbit-port"] ?? "5672"), cfg["rabbit-user"] ?? "guest", cfg["rabbit-password"] ?? "guest", log);
broker.Start();
var outJson = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
// Routes whose agents read a bare value or list, not a header: their business errors go out as HTTP 500.
var plain = new HashSet<string> { "/services/v4/box/getweight", "/services/v4/box/reboot", "/services/v4/maintenance/find/packs", "/services/v4/maintenance/carts/save", "/services/v4/order/rate" };
var open = new HashSet<string> { "/security/login", "/services/v4/customer/signin", "/services/v3/customer/signin", "/services/eula/approve", "/services/v4/item/image", "/services/v4/maintenance/version/search" };

// Authorization: every route but sign-in (with its EULA step), /security/login, item pictures and the stand-in's own /stub routes
// needs a token this server issued.
app.Use(async (ctx, next) =>
{
    var path = ctx.Request.Path.Value.TrimEnd('/');
    if (shop.D.MissingRoutes?.Contains(path) == true) { ctx.Response.StatusCode = 404; return; }
    if (!open.Contains(path) && !path.StartsWith("/stub/"))
    {
        var auth = ctx.Request.Headers.Authorization.ToString();
        Device dev = null;
        // Substring(7) drops the "Bearer " prefix; a header without that prefix leaves dev null
        // and gets the 401 below.
        lock (shop) if (auth.StartsWith("Bearer ")) shop.Tokens.TryGetValue(auth.Substring(7).Trim(), out dev);
        if (dev == null)
        {
            ctx.Response.StatusCode = 401; ctx.Response.ContentType = "application/json";
            await ctx.Response.WriteAsync("{\"level\":\"Error\",\"code\":401,\"message\":\"Unauthorized\",\"description\":\"Missing or unknown token\"}");
            return;
        }
        ctx.Items["dev"] = dev;
    }
    await next();
});

// ---------- helpers ----------
JsonNode G(JsonNode n, string k) => (n as JsonObject)?[k];
string S(JsonNode n, string k = null)
{
    var v = k == null ? n : G(n, k);
    // Numbers and booleans come back as their raw JSON text, so S gives "5" for 5 and "true" for
    // true.
    return v is JsonValue jv ? (jv.TryGetValue(out string s) ? s : jv.ToJsonString()) : null;
}
double? Dn(JsonNode n, string k = null)
{
    var v = k == null ? n : G(n, k);
    if (v is not JsonValue jv) return null;
    if (jv.TryGetValue(out double d)) return d;
    return jv.TryGetValue(out string s) && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : null;
}
// Fractions are truncated toward zero: 2.9 becomes 2.
long? L(JsonNode n, string k = null) => Dn(n, k) is double d ? (long)d : null;
bool B(JsonNode n, string k) => G(n, k) is JsonValue jv && jv.TryGetValue(out bool b) && b;
long Q(HttpContext c, string k) => long.TryParse(c.Request.Query[k], out var v) ? v : throw new Biz(202, "Order not found");
Device Caller(HttpContext c) => c.Items["dev"] as Device;
object OrderResp(Order o) => new { order = shop.OrderJson(o) };
Order OrderOf(JsonNode b) => shop.Find(L(b, "orderId") ?? 0);
void Publish(string type, Order o) => broker.Publish(type, o.Device?.Uuid, o.Device?.Id ?? 0, o.Id, o.Status, shop.Totals(o).total);

void Route(string method, string path, Func<HttpContext, JsonNode, object> h) => app.MapMethods(path, new[] { method }, async ctx =>
{
    string body = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
    JsonNode n = null;
    // A body that is not valid JSON is kept as one string value instead of failing the request.
    try { n = string.IsNullOrWhiteSpace(body) ? null : JsonNode.Parse(body); } catch (JsonException) { n = JsonValue.Create(body); }
    // A JSON string whose text is itself an object (a double-encoded body) is parsed once more; if
    // that fails, the string stays.
    if (n is JsonValue sv && sv.TryGetValue(out string inner) && inner.TrimStart().StartsWith("{")) try { n = JsonNode.Parse(inner); } catch (JsonException) { }
    object r;
    // One lock over the whole Shop runs every handler one at a time, so handlers need no locking
    // of their own.
    try { lock (shop) r = h(ctx, n); }
    catch (Biz e) when (plain.Contains(path))
    {
        // Agents that read a bare value (no header) learn of a business error only from the HTTP status.
        ctx.Response.StatusCode = 500;
        r = new { level = "Error", code = e.Code, message = e.Message, description = e.Description };
    }
    catch (Biz e)
    {
        var o = e.Extra == null ? new JsonObject() : JsonSerializer.SerializeToNode(e.Extra, outJson).AsObject();
        o["header"] = new JsonObject { ["status"] = e.Status, ["code"] = e.Code, ["level"] = e.Level, ["message"] = e.Message, ["description"] = e.Description };
        r = o;
    }
    catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is NullReferenceException)
    {
        log.LogWarning("{Path}: bad request: {Msg}", ctx.Request.Path, e.Message);
        ctx.Response.StatusCode = 400;
        r = new { level = "Error", code = 703, message = "Invalid data", description = e.Message };
    }
    if (r is IResult ir) { await ir.ExecuteAsync(ctx); return; }
    ctx.Response.ContentType = "application/json; charset=utf-8";
    await ctx.Response.WriteAsync(JsonSerializer.Serialize(r, outJson));
});
void Post(string path, Func<HttpContext, JsonNode, object> h) => Route("POST", path, h);

// ---------- session, configuration, EULA ----------
object SignIn(JsonNode b, bool v4)
{
    var uuid = S(b, "uuid") ?? throw new Biz(406, "uuid is required");
    var dev = shop.DeviceByUuid(uuid, S(b, "appVersion"));
    dev.DeviceType = S(b, "deviceType") ?? dev.DeviceType;
    if (Shop.Older(dev.AppVersion, shop.D.MinAppVersion)) throw new Biz(403, "Please update the app", description: "The lowest supported version is " + shop.D.MinAppVersion);
    if (shop.D.EulaRequired && dev.ApprovedEula != shop.D.EulaVersion) throw new Biz(410, "Please accept the terms of use", description: "EULA version " + shop.D.EulaVersion);
    var token = shop.Token(dev);
    return v4 ? new { device = new { id = dev.Id, uuid = dev.Uuid, token, appVersion = dev.AppVersion, customerId = dev.Uuid } } : new { appUser = shop.AppUserJson(dev, token) };
}
Post("/services/v4/customer/signin", (c, b) => SignIn(b, true));
Post("/services/v3/customer/signin", (c, b) => SignIn(b, false));
Post("/security/login", (c, b) =>
{
    var user = S(b, "user") ?? Caller(c)?.Uuid ?? "anonymous";
    return new { userName = user, token = shop.Token(shop.DeviceByUuid(user)) };
});
Post("/services/eula/approve", (c, b) =>
{
    var dev = shop.DeviceByUuid(S(b, "uuid") ?? Caller(c)?.Uuid ?? throw new Biz(401, "Unknown device"));
    dev.ApprovedEula = shop.D.EulaVersion;
    return new { appUser = shop.AppUserJson(dev) };
});
Post("/services/v4/eula/approve", (c, b) =>
{
    var id = S(b, "customerId") ?? throw new Biz(402, "Customer not found");
    var sh = shop.Shoppers.FirstOrDefault(x => x.CustomerId == id);
    if (sh == null) shop.Shoppers.Add(sh = new Shopper { Id = shop.Shoppers.Count + 1, CustomerId = id });
    sh.ApprovedEula = shop.D.EulaVersion;
    foreach (var d in shop.Devices.Where(d => d.Uuid == id)) d.ApprovedEula = shop.D.EulaVersion;
    return new { shopper = shop.ShopperJson(sh) };
});
JsonObject MobileConfig()
{
    var o = shop.D.Config.DeepClone().AsObject();
    if (broker.Port != 0)
        o["pubSubConnectionData"] = new JsonObject { ["pubsubUrl"] = "127.0.0.1", ["pubsubPort"] = broker.Port, ["pubsubUsername"] = broker.User, ["pubsubPassword"] = broker.Password };
    return o;
}
Post("/services/v4/mobile/configuration", (c, b) => MobileConfig());
// The category list (name/value strings) the app-configuration agents read: v1 names the category in the body, v4 in the route.
List<object> ConfigList(string cat)
{
    var m = MobileConfig();
    string J(string k) => m[k]?.ToJsonString().Trim('"');
    var kv = new Dictionary<string, string>
    {
        ["app_supported_languages"] = string.Join(",", m["supportedLanguages"].AsArray().Select(x => S(x, "code"))),
        ["app_supported_currencies"] = string.Join(",", m["supportedCurrencies"].AsArray().Select(x => S(x, "code"))),
        ["weight_uom"] = J("weightUOM"), ["retailer_cart_types"] = string.Join(",", m["supportedCartTypes"].AsArray().Select(x => S(x))),
        ["request_response_log"] = J("shouldLogRequestResponse"), ["allow_multiple_carts"] = ((int)m["maxCartNum"] > 1).ToString().ToLower(),
        ["max_cart_num"] = J("maxCartNum"), ["allow_split_bill"] = J("allowSplitBill"), ["should_present_rate_popup"] = J("showRatePopup"),
        ["use_own_packages"] = J("useOwnPackages"), ["weight_warning_items"] = J("weightWarningItems"), ["validation_timeout"] = J("validationTimeout"),
        ["auto_post_after_all_interventions_approved"] = J("autoPostAfterInterventions"), ["allow_department_sale"] = shop.D.Stores.Any(s => s.AllowDepartmentSale).ToString().ToLower(),
        ["show_customer_trust_level_in_admin_screens"] = J("showCustomerTrustLevel"), ["should_update_hhd_app_version"] = J("shouldUpdateHhdVersion")
    };
    if (m["pubSubConnectionData"] is JsonObject p)
    { kv["pubsub_url"] = S(p, "pubsubUrl"); kv["pubsub_port"] = S(p, "pubsubPort"); kv["pubsub_username"] = S(p, "pubsubUsername"); kv["pubsub_password"] = S(p, "pubsubPassword"); }
    return kv.Select(x => (object)new { category = cat, name = x.Key, value = x.Value }).ToList();
}
Post("/services/v4/configuration/mobile", (c, b) => ConfigList("mobile_category"));
Post("/services/configbycategory", (c, b) => ConfigList(S(b) ?? "mobile_category"));
// Fixed reply: server is always "1.0", and every platform gets the same minimum and latest
// version.
Post("/services/v4/maintenance/version/search", (c, b) => new
{
    id = 1, server = "1.0", iosSupported = shop.D.MinAppVersion, androidSupported = shop.D.MinAppVersion, zebraSupported = shop.D.MinAppVersion,
    iosLatest = shop.D.LatestAppVersion, androidLatest = shop.D.LatestAppVersion, zebraLatest = shop.D.LatestAppVersion, eulaSupported = shop.D.EulaVersion
});
Post("/services/v4/datapattern/recgonize", (c, b) =>
{
    var code = S(b, "barcode") ?? "";
    var kind = shop.Cart(code) != null ? "Cart" : shop.Box(code) != null ? "Wave" : code.Length == 16 && code.StartsWith("707") && code.EndsWith("707") ? "Order" : "Item";
    return new { dataPatternType = kind };
});

// ---------- shopper order flow ----------
object Lookup(HttpContext c, JsonNode b)
{
    if (L(b, "orderId") is long id) return OrderResp(shop.Orders.FirstOrDefault(o => o.Id == id));
    if (S(b, "cartBarcode") is string cb && shop.Cart(cb) is CartD cart) return OrderResp(shop.Orders.FirstOrDefault(o => Shop.Open.Contains(o.Status) && o.Carts.Contains(cart)));
    var dev = L(b, "deviceId") is long d ? shop.DeviceById(d) : Caller(c);
    return OrderResp(shop.Active(dev));
}
Post("/services/v4/order/lookup", Lookup);
Post("/services/order/lookup", Lookup);
Order Attach(Order o, HttpContext c, JsonNode b)
{
    if (!Shop.Open.Contains(o.Status)) throw new Biz(222, "The order is not operative");
    var dev = (L(b, "deviceId") is long d ? shop.DeviceById(d) : null) ?? Caller(c);
    if (o.Device != null && o.Device != dev) o.Device.OrderId = null;
    o.Device = dev; dev.OrderId = o.Id;
    return o;
}
Post("/services/v4/order/scan", (c, b) =>
{
    var code = S(b, "barcode") ?? "";
    // A 16-character code is 707, ten digits of order id, then 707: "7070000000042707" finds order
    // 42.
    Order o = code.Length == 16 && code.StartsWith("707") && code.EndsWith("707") ? shop.Find(long.Parse(code.Substring(3, 10)))
        : shop.Cart(code) is CartD cart ? shop.Orders.FirstOrDefault(x => Shop.Open.Contains(x.Status) && x.Carts.Contains(cart)) ?? throw new Biz(202, "No open order has this cart")
        : throw new Biz(202, "Order not found");
    return OrderResp(Attach(o, c, b));
});
Post("/services/v2/order/recovery", (c, b) => OrderResp(Attach(OrderOf(b), c, b)));
Post("/services/v4/validate/customer", (c, b) =>
{
    var id = S(b, "customerId") ?? throw new Biz(402, "Customer not found");
    var sh = shop.Shoppers.FirstOrDefault(x => x.CustomerId == id);
    if (sh == null) shop.Shoppers.Add(sh = new Shopper { Id = shop.Shoppers.Count + 1, CustomerId = id, ApprovedEula = shop.Devices.FirstOrDefault(d => d.Uuid == id)?.ApprovedEula });
    if (shop.D.EulaRequired && sh.ApprovedEula != shop.D.EulaVersion) throw new Biz(410, "Please accept the terms of use", description: "EULA version " + shop.D.EulaVersion);
    var o = shop.Active((L(b, "deviceId") is long d ? shop.DeviceById(d) : null) ?? Caller(c));
    if (o != null && shop.Orders.Any(x => x != o && Shop.Open.Contains(x.Status) && x.MemberId == id))
        throw new Biz(411, "This customer is already shopping with another order", "Warning", OrderResp(o));
    if (o != null) o.MemberId = id;
    return OrderResp(o);
});
Post("/services/v4/order/scan/cart", (c, b) =>
{
    var dev = (L(b, "deviceId") is long d && d != 0 ? shop.DeviceById(d) : null) ?? Caller(c);
    return OrderResp(shop.ScanCart(dev, L(b, "orderId"), S(b, "cartBarcode"), (int)(L(b, "action") ?? 1)));
});
Post("/services/v4/cart/find", (c, b) => new { cart = shop.CartJson(shop.Cart(S(b, "cartBarcode") ?? "") ?? throw new Biz(301, "Cart not found")) });
Post("/services/v4/order/scan/item", (c, b) => { var o = OrderOf(b); shop.AddScan(o, S(b, "barcode"), (int)(L(b, "quantity") ?? 1), G(b, "entryMethod")); return OrderResp(o); });
Post("/services/v4/order/scan/item/admin", (c, b) => { var o = OrderOf(b); shop.AddScan(o, S(b, "barcode"), (int)(L(b, "quantity") ?? 1), G(b, "entryMethod"), true); return OrderResp(o); });
Post("/services/v4/order/delete/item", (c, b) =>
{
    var o = OrderOf(b);
    if (B(b, "removeAll")) { shop.Modifiable(o, false); o.Lines.Clear(); }
    // Items an intervention still flags may be removed after validation (the operator's "remove" on that intervention).
    else foreach (var x in G(b, "scannedItemTypes")?.AsArray() ?? new JsonArray()) shop.Remove(o, S(x, "barcode"), (int)(L(x, "quantity") ?? 1), L(x, "scannedItemId"),
        o.Interventions.Any(i => !i.Approved && i.Lines.Any(l => l.Id == L(x, "scannedItemId") || l.Barcode == S(x, "barcode"))));
    // A store whose admin service is inactive settles no intervention: the removal stands, and the caller is asked whether to go on with it.
    if (o.Store.AdminServiceInactive) throw new Biz(203, "The admin service is inactive", "Warning", OrderResp(o), level: "Approve");
    // An intervention whose flagged items are all gone is settled; the last one settled sends the validated order on, as an approval does.
    var settled = o.Interventions.Where(i => !i.Approved && i.Lines.Count > 0 && i.Lines.All(l => !o.Lines.Contains(l))).ToList();
    foreach (var iv in settled) iv.Approved = true;
    if (settled.Count > 0 && o.Status == "Validated" && !shop.Pending(o) && !o.Pushed) { o.Pushed = true; Publish("OrderPushed", o); }
    return OrderResp(o);
});
Post("/services/v4/order/scan/departmentitem", (c, b) =>
{
    var o = OrderOf(b); shop.Modifiable(o, false);
    if (!o.Store.AllowDepartmentSale) throw new Biz(205, "Department sale is not allowed in this store");
    var dep = shop.D.Departments.FirstOrDefault(x => x.Id == L(b, "departmentId") || (L(b, "departmentId") == null && x.Name == S(b, "barcode")));
    if (dep == null || !dep.Saleable) throw new Biz(311, "Department not found");
    double price = Dn(b, "price") ?? 0;
    if (price <= 0) throw new Biz(108, "The price must be above zero");
    long id = shop.Next();
    var it = new Item { Id = "D" + dep.Id + "-" + id, Type = "DepartmentItem", Name = dep.Name, Barcode = S(b, "barcode") ?? "D" + dep.Id, Price = price };
    o.Lines.Add(new Line { Id = id, Barcode = it.Barcode, Item = it, Qty = Math.Max(1, (int)(L(b, "quantity") ?? 1)), Type = 2, Time = Shop.Now(), Entry = G(b, "entryMethod")?.DeepClone() });
    return OrderResp(o);
});
Post("/services/v4/order/delete/departmentitem", (c, b) =>
{
    var o = OrderOf(b); shop.Modifiable(o, false);
    var line = o.Lines.FirstOrDefault(l => l.Type == 2 && l.Item.Id == S(b, "itemId")) ?? o.Lines.FirstOrDefault(l => l.Type == 2 && l.Barcode == S(b, "barcode")) ?? throw new Biz(102, "Item is not in the order");
    o.Lines.Remove(line);
    return OrderResp(o);
});
Post("/services/v4/department/search", (c, b) => new { departments = shop.D.Departments.OrderBy(d => d.DepartmentSequence).Select(d => new { id = d.Id, name = d.Name, saleable = d.Saleable, departmentSequence = d.DepartmentSequence }) });
Post("/services/v4/item/override/saleprice", (c, b) =>
{
    var o = OrderOf(b); shop.Modifiable(o, true);
    if (!o.Store.AllowPriceOverride) throw new Biz(205, "Price override is not allowed in this store");
    double price = Dn(b, "newPrice") ?? -1;
    if (price < 0) throw new Biz(703, "Invalid price");
    var lines = o.Lines.Where(l => l.Barcode == S(b, "barcode")).ToList();
    if (lines.Count == 0) throw new Biz(102, "Item is not in the order");
    foreach (var l in lines) l.Override = price;
    return OrderResp(o);
});
Post("/services/v4/order/sync", (c, b) =>
{
    // The client sends its whole list (the order's items plus what it scanned offline or added as bags): the scanned lines become that list.
    var o = OrderOf(b); var errors = new List<object>();
    shop.Modifiable(o, false);
    o.Lines.RemoveAll(l => l.Type != 2);
    foreach (var x in G(b, "scannedItems")?.AsArray() ?? new JsonArray())
        if (L(x, "type") != 2 && S(x, "type") != "DEPARTMENT") try { shop.AddScan(o, S(x, "scannedBarcode"), (int)(L(x, "quantity") ?? 1), G(x, "entryMethod")); }
        catch (Biz e) when (e.Code != 201 && e.Code != 219 && e.Code != 222) { errors.Add(new { barcode = S(x, "scannedBarcode"), error = e.Message, description = e.Description, imageName = (string)null, errorCode = e.Code }); }
    o.Errors = errors;
    return OrderResp(o);
});
// No weight is computed here; only the order's errors are cleared.
Post("/services/v4/order/calculateweight", (c, b) => { var o = OrderOf(b); o.Errors = new List<object>(); return OrderResp(o); });
Post("/services/v4/mobile/order/validate", (c, b) => OrderResp(shop.Validate(OrderOf(b), S(b, "scannedBarcode"), B(b, "reValidate"), (int)(L(b, "cartNumber") ?? 0))));
Post("/services/v4/order/validate", (c, b) =>
{
    var dev = shop.DeviceByUuid(S(b, "userUuid") ?? Caller(c).Uuid);
    var store = shop.D.Stores.FirstOrDefault(s => s.Code == S(b, "storeCode")) ?? throw new Biz(305, "Store not found");
    var o = shop.Active(dev) ?? shop.NewOrder(dev, store);
    if (S(b, "cartCode") is string cc && shop.Cart(cc) is CartD cart && !o.Carts.Contains(cart)) shop.ScanCart(dev, o.Id, cc, 1);
    o.Lines.Clear();
    foreach (var x in G(b, "itemDetails")?.AsArray() ?? new JsonArray()) shop.AddScan(o, S(x, "barcode"), (int)(L(x, "quantity") ?? 1), null);
    return OrderResp(shop.Validate(o, S(b, "checkoutVerificationCode"), false));
});
Post("/services/v4/cart/remove", (c, b) =>
{
    var o = OrderOf(b); shop.Modifiable(o, false);
    if (B(b, "removeAll")) o.Carts.Clear();
    else if (o.Carts.RemoveAll(x => x.Id == L(b, "cartId")) == 0) throw new Biz(211, "The cart is not on the order");
    return OrderResp(o);
});
Post("/services/v4/mobile/releaseorder", (c, b) =>
{
    var o = shop.Orders.FirstOrDefault(x => x.Id == L(b, "orderId"));
    if (o != null && Shop.Open.Contains(o.Status)) { o.Status = "Released"; if (o.Device?.OrderId == o.Id) o.Device.OrderId = null; }
    return OrderResp(o);
});
Post("/services/v4/order/rate", (c, b) => { var o = shop.Find(Q(c, "orderId")); o.Rank = Dn(b, "rank"); o.RateText = S(b, "text"); return new { }; });
Post("/services/v4/order/historical/paid", (c, b) =>
{
    var id = S(b, "customerId") ?? Caller(c).Uuid;
    var list = shop.Orders.Where(o => o.Status == "Paid" && (o.MemberId == id || o.Device?.Uuid == id)).OrderByDescending(o => o.CheckoutTime).ToList();
    return new { orders = list.Select(shop.OrderJson), total = list.Count };
});
IEnumerable<string> InvoiceLines(Order o)
{
    var t = shop.Totals(o);
    yield return $"{o.Store.Name} - {o.Store.Address}";
    yield return $"Invoice for order {o.Id}  status {o.Status}  {(o.CheckoutTime is long ms ? DateTimeOffset.FromUnixTimeMilliseconds(ms).ToString("yyyy-MM-dd HH:mm") : "")}";
    foreach (var l in o.Lines) { var p = shop.Price(l); yield return $"{l.Item.Name}  x{(l.Type == 1 ? l.Weight + "g" : l.Qty.ToString())}  {p.total.ToString("0.00", CultureInfo.InvariantCulture)}"; }
    yield return $"Items {t.count}  Discount {t.disc.ToString("0.00", CultureInfo.InvariantCulture)}  Total {t.total.ToString("0.00", CultureInfo.InvariantCulture)}";
}
// The store's own invoice and the external (regional) one are made from the same order data.
foreach (var (pdf, img) in new[] { ("/services/v4/invoice", "/services/v4/invoiceImg"), ("/services/v4/metro/invoice", "/services/v4/metro/invoiceImg") })
{
    Route("GET", pdf, (c, b) => Results.Bytes(Files.Pdf(InvoiceLines(shop.Orders.FirstOrDefault(o => o.Id == Q(c, "orderId")) ?? throw new Biz(903, "Invoice not found"))), "application/pdf"));
    Route("GET", img, (c, b) =>
    {
        var o = shop.Orders.FirstOrDefault(o => o.Id == Q(c, "orderId")) ?? throw new Biz(903, "Invoice not found");
        return Results.Bytes(Files.Png(o.Lines.Select(l => shop.Price(l).total).Append(shop.Totals(o).total).ToList()), "image/png");
    });
}
List<object> Bags() => shop.D.Items.Where(i => i.Bag).Select(shop.BagJson).ToList();
Post("/services/v4/packages/own", (c, b) => new { packages = Bags() });
// The store id is only passed to shop.Store; every store gets the same bag list.
Post("/services/v4/maintenance/find/packs", (c, b) => { shop.Store(L(b) ?? 0); return Bags(); });
Route("GET", "/services/v4/stores", (c, b) => shop.D.Stores.Select(shop.StoreJson).ToList());
Post("/services/v4/item/getlinkedbarcodes", (c, b) => new { barcodeMap = shop.D.LinkedItems ?? new Dictionary<string, List<string>>() });
Post("/services/v4/metro-cz/imageurl", (c, b) =>
    $"{c.Request.Scheme}://{c.Request.Host}/services/v4/item/image?barcode={Uri.EscapeDataString(S(b, "barcode") ?? S(b) ?? c.Request.Query["barcode"].ToString())}");
Route("GET", "/services/v4/item/image", (c, b) =>
{
    var it = shop.ItemFor(c.Request.Query["barcode"], out _) ?? throw new Biz(102, "Item not found");
    return Results.Bytes(Files.Png(new[] { it.Price ?? 0, it.Weight / 100 }), "image/png");
});

// ---------- payment ----------
Post("/services/v4/payment/pay", (c, b) =>
{
    var o = OrderOf(b); var total = shop.Totals(o).total.ToString("0.00", CultureInfo.InvariantCulture);
    return new { qrCodeLink = $"{c.Request.Scheme}://{c.Request.Host}/stub/order/paid?orderId={o.Id}", deepLink = $"wallet://pay?orderId={o.Id}&amount={total}" };
});
// The body is stored as sent, with nothing checked.
Post("/services/v4/lasa/invoice", (c, b) => { var o = OrderOf(b); o.Invoice = b?.DeepClone(); return new { }; });
Order Pay(Order o)
{
    if (o.Status == "Paid") throw new Biz(219, "The order was already paid");
    if (!new[] { "Validated", "Locked", "Pending" }.Contains(o.Status)) throw new Biz(212, "The order is not validated yet");
    if (shop.Pending(o)) throw new Biz(206, "An operator must approve the order");
    o.Status = "Paid"; o.CheckoutTime = Shop.Now();
    if (o.Device?.OrderId == o.Id) o.Device.OrderId = null;
    Publish("OrderPaid", o);
    return o;
}
Post("/services/v4/maintenance/update/order/paystatus", (c, b) =>
{
    try { foreach (var id in G(b, "ids")?.AsArray() ?? new JsonArray()) Pay(shop.Find(L(id) ?? 0)); return true; }
    catch (Biz) { return false; }
});
Post("/services/v4/ticket/load", (c, b) =>
{
    var station = S(b, "stationId");
    if (string.IsNullOrEmpty(station) || !shop.D.Stations.Contains(station)) throw new Biz(320, "Station not found");
    var o = OrderOf(b);
    if (o.Status == "Paid") throw new Biz(219, "The order was already paid");
    if (!new[] { "Validated", "Locked", "Pending" }.Contains(o.Status)) throw new Biz(212, "The order is not validated yet");
    if (shop.Pending(o)) throw new Biz(206, "An operator must approve the order");
    o.Status = "Pending"; o.Pushed = true;
    return OrderResp(o);
});
// Posting a validated order to the store's POS (the cashier screen's Done). No OrderPushed: the shopper is on payment already.
Post("/services/v4/order/post", (c, b) =>
{
    var o = OrderOf(b);
    if (o.Status == "Paid") throw new Biz(219, "The order was already paid");
    if (!new[] { "Validated", "Locked", "Pending" }.Contains(o.Status)) throw new Biz(212, "The order is not validated yet");
    if (shop.Pending(o)) throw new Biz(206, "An operator must approve the order");
    o.Status = "Locked"; o.Pushed = true;
    return OrderResp(o);
});
// Heartbeat does nothing and answers an empty object.
Post("/services/v4/heartbeat", (c, b) => new { });
// The cashier's / payment tower's part: "order N is paid". Publishes OrderPaid to the device's queue.
Route("POST", "/stub/order/paid", (c, b) => OrderResp(Pay(shop.Find(L(b, "orderId") ?? Q(c, "orderId")))));
Route("GET", "/stub/order/paid", (c, b) => OrderResp(Pay(shop.Find(Q(c, "orderId")))));

// ---------- admin / operator ----------
Post("/services/v5/admin/auth", (c, b) =>
{
    // A backend older than v5 auth (config "adminAuthV5": false) has no such service: the app falls back to become-admin.
    if ((bool?)shop.D.Config["adminAuthV5"] == false) return Results.NotFound();
    var u = shop.D.Operators.FirstOrDefault(o => o.Password == S(b, "pinCode")) ?? throw new Biz(408, "User not found");
    if (u.Disabled) throw new Biz(415, "User is disabled");
    if (u.Expired) throw new Biz(414, "User has expired");
    if (u.Roles == null || u.Roles.Count == 0) throw new Biz(416, "User has no authority");
    return new { user = shop.UserJson(u) };
});
object BecomeAdmin(HttpContext c, JsonNode b)
{
    var u = shop.D.Operators.FirstOrDefault(o => o.Password == S(b) && !o.Disabled && !o.Expired);
    return u != null ? shop.UserJson(u) : Results.Json(new { level = "Error", code = 408, message = "User not found", description = "Wrong password" }, statusCode: 403);
}
Post("/services/v4/admin/auth/{id}", BecomeAdmin);
Post("/services/v2/admin/auth/{id}", BecomeAdmin);
Post("/services/v4/maintenance/users/password/save", (c, b) =>
{
    var who = S(b, "userIdentifier");
    var u = shop.D.Operators.FirstOrDefault(o => o.UserName == who || o.Id.ToString() == who) ?? throw new Biz(408, "User not found");
    if (u.Password != S(b, "oldPassword")) return new { succeeded = false };
    var np = S(b, "newPassword");
    if (string.IsNullOrEmpty(np) || shop.D.Operators.Any(o => o != u && o.Password == np)) return new { succeeded = false };
    u.Password = np;
    return new { succeeded = true };
});
object Activities(HttpContext c, JsonNode b)
{
    shop.Operator(L(b, "userId") ?? 0);
    return new { storeActivities = shop.D.Stores.Select(s => new { store = shop.StoreJson(s), orderCounter = new { inProcess = shop.Orders.Count(o => o.Store == s && Shop.Open.Contains(o.Status)) } }) };
}
Post("/services/v4/store/activity/user", Activities);
Post("/services/v2/store/activity/user", Activities);
Post("/services/v4/order/header", (c, b) =>
{
    IEnumerable<Order> list = shop.Orders;
    if (L(b, "orderId") is long id) list = list.Where(o => o.Id == id);
    if (L(b, "storeId") is long sid) list = list.Where(o => o.Store.Id == sid);
    if (S(b, "cartBarcode") is string cb && cb != "") list = list.Where(o => o.Carts.Any(x => x.Barcode == cb));
    if (L(b, "deviceId") is long did) list = list.Where(o => o.Device?.Id == did);
    return new { orders = list.OrderByDescending(o => o.Id).Select(shop.HeaderJson).ToList() };
});
Post("/services/v4/admin/hijack", (c, b) =>
{
    var o = OrderOf(b); var op = shop.Operator(L(b, "operatorId") ?? 0);
    if (o.Status == "Locked" || o.Status == "Pending") throw new Biz(204, "The order was already sent for payment");
    o.OperatorId = op.Id;
    if (o.Device?.OrderId != o.Id) throw new Biz(601, "No device holds this order", "Warning", OrderResp(o));
    return OrderResp(o);
});
Post("/services/v4/order/unlock", (c, b) =>
{
    var o = OrderOf(b);
    if (o.Status != "Locked" && o.Status != "Pending") throw new Biz(220, "The order is not locked");
    o.Status = "Active"; o.Pushed = false;
    return OrderResp(o);
});
Post("/services/v4/order/overrideValidation", (c, b) =>
{
    var o = OrderOf(b);
    var reasons = shop.D.OverrideReasons.OrderBy(r => r.Priority).Select(r => new { value = r.Value, isSelected = false, priority = r.Priority, id = r.Id }).ToList();
    if (o.Status == "Paid") throw new Biz(219, "The order was already paid");
    if (shop.Pending(o)) throw new Biz(206, "Approve the interventions first");
    var reason = shop.D.OverrideReasons.FirstOrDefault(r => r.Id == L(G(b, "reason"), "id"));
    if (reason == null) throw new Biz(215, "A reason is required", "Warning", new { order = shop.OrderJson(o), reasons });
    shop.Operator(L(G(b, "userType"), "id") ?? 0);
    o.Status = "Validated"; o.Pushed = true; o.Override = reason.Value; o.Errors = new List<object>();
    Publish("OverrideValidation", o);
    return new { order = shop.OrderJson(o), reasons };
});
Post("/services/v4/administration/intervention/approve", (c, b) =>
{
    var o = shop.Orders.FirstOrDefault(x => x.Interventions.Any(i => i.Id == L(b, "id"))) ?? throw new Biz(202, "Intervention not found");
    var iv = o.Interventions.First(i => i.Id == L(b, "id"));
    iv.Approved = true; iv.ApproverId = S(b, "approverId");
    if (o.Status == "Validated" && !shop.Pending(o) && !o.Pushed) { o.Pushed = true; Publish("OrderPushed", o); }
    return OrderResp(o);
});
Post("/services/v4/box/getbystoreid", (c, b) => shop.D.Boxes.Where(x => x.StoreId == (L(b) ?? 0)).Select(x => new
{
    id = x.Id, online = x.Online, description = x.Description, scale = new { id = x.Id, lastWeight = Shop.Kg(x.Weight ?? 0), maxWeight = Shop.Kg(x.MaxWeight), minWeight = Shop.Kg(x.MinWeight), error = 0.0 }
}).ToList());
Box BoxOf(JsonNode b) => shop.Box(S(b) ?? S(b, "barcode") ?? S(b, "boxId") ?? "") ?? throw new Biz(304, "Box not found");
Post("/services/v4/box/getweight", (c, b) => { var x = BoxOf(b); if (!x.Online) throw new Biz(306, "The box can't be reached"); return Shop.Kg(x.Weight ?? 0).ToString(CultureInfo.InvariantCulture); });
Post("/services/v4/box/getimage", (c, b) => { var x = BoxOf(b); return Results.Bytes(Files.Png(new[] { x.MaxWeight, x.Weight ?? 0 }), "image/png"); });
// Reboot only marks the box online.
Post("/services/v4/box/reboot", (c, b) => { var x = BoxOf(b); x.Online = true; return new { }; });
Post("/services/v4/box/reset", (c, b) => { var x = BoxOf(b); x.Weight = null; return new { header = new { status = "Ok" } }; });
// The physical world's part: what the box's scale reads (grams); without grams the reading is cleared (the scale then sees what was scanned).
Route("POST", "/stub/box/weight", (c, b) =>
{
    var x = shop.Box(c.Request.Query["box"]) ?? throw new Biz(304, "Box not found");
    x.Weight = double.TryParse(c.Request.Query["grams"], NumberStyles.Float, CultureInfo.InvariantCulture, out var g) ? g : null;
    return new { box = x.Barcode, weight = x.Weight };
});

// ---------- sampling ----------
var unattached = new Dictionary<string, Item>(); // samples of barcodes that name no item (the app's unknown product), kept under the barcode
Item SampleItem(JsonNode b, bool lookup = false)
{
    var it = (S(b, "itemId") is string id ? shop.D.Items.FirstOrDefault(i => i.Id == id) : null) ?? shop.ItemFor(S(b, "barcode"), out _);
    if (it == null && !lookup && S(b, "itemId") == null && S(b, "barcode") is string code && code.Length > 0)
        it = unattached.TryGetValue(code, out var u) ? u : unattached[code] = new Item { Barcode = code };
    return it ?? throw new Biz(102, "Item not found");
}
Post("/services/v4/weightsignatures", (c, b) =>
{
    var code = S(b, "barcode");
    if (code != null && shop.D.LinkedItems != null && shop.D.LinkedItems.TryGetValue(code, out var linked))
    {
        var items = linked.Select(x => shop.ItemFor(x, out _)).Where(i => i != null).ToList();
        throw new Biz(118, "Choose the item", "Warning", new { itemWeightSignatureTypes = items.Select(shop.SigHeader), linkedItems = items.Select(i => new { barcode = i.Barcode, itemId = i.Id, description = i.Name, units = 1 }) });
    }
    var list = code == null ? shop.D.Items.Where(i => !i.Weighted).ToList() : new List<Item> { SampleItem(b, true) };
    return new { itemWeightSignatureTypes = list.Select(shop.SigHeader), linkedItems = new object[0] };
});
Post("/services/v4/itemforsamples", (c, b) => new { itemWeightSignatureSampleType = shop.SigSamples(SampleItem(b)) });
Post("/services/v4/sample/item", (c, b) =>
{
    var it = SampleItem(b);
    if (it.Weighted) throw new Biz(107, "Weighted items have no weight signature");
    if (it.Samples.Count >= 50) throw new Biz(103, "Too many samples for this item");
    double w = Dn(b, "weight") ?? 0;
    if (w <= 0) throw new Biz(703, "The weight must be above zero");
    it.Samples.Add(new Sample { Id = shop.Next(), Weight = w, SamplerId = L(b, "samplerId"), ItemId = it.Id, LastUpdateTime = Shop.Now() });
    shop.Outliers(it);
    return new { itemWeightSignatureSampleType = shop.SigSamples(it) };
});
Post("/services/v4/sample/item/delete", (c, b) =>
{
    var it = SampleItem(b);
    foreach (var s in G(b, "samples")?.AsArray() ?? new JsonArray())
        if (it.Samples.RemoveAll(x => x.Id == L(s, "id")) == 0) throw new Biz(106, "Sample not found");
    shop.Outliers(it);
    return new { itemWeightSignatureSampleType = shop.SigSamples(it) };
});
Post("/services/v4/samplerhistory", (c, b) =>
{
    var sampler = L(b, "samplerId");
    return new { itemWeightSignatureTypes = shop.D.Items.Where(i => i.Samples.Any(s => sampler == null || s.SamplerId == sampler)).Select(shop.SigHeader).ToList() };
});
Post("/services/v4/maintenance/carts/save", (c, b) =>
{
    var ids = new List<long>();
    foreach (var x in b as JsonArray ?? new JsonArray())
    {
        var cart = (L(x, "id") is long id ? shop.D.Carts.FirstOrDefault(k => k.Id == id) : null) ?? shop.Cart(S(x, "barcode") ?? "");
        // Max throws InvalidOperationException when no carts exist yet, which the route wrapper
        // answers with 400.
        if (cart == null) shop.D.Carts.Add(cart = new CartD { Id = shop.D.Carts.Max(k => k.Id) + 1, Barcode = S(x, "barcode") ?? throw new Biz(318, "Invalid cart barcode"), StoreId = L(G(x, "store"), "id") ?? 1 });
        // Tare arrives in kg and is kept in grams (1.5 becomes 1500); a missing weight keeps the
        // old one.
        cart.Weight = Dn(x, "weight") * 1000 ?? cart.Weight;   // the app sends the tare in kg, as the box answered it
        var t = G(x, "type"); cart.Type = t == null ? cart.Type ?? "TROLLEY" : S(t) is "1" or "TROLLEY" or "Trolley" ? "TROLLEY" : "BASKET";
        ids.Add(cart.Id);
    }
    return ids;
});

app.Run();
