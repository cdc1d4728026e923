/*
 * Tests shared-core rules without the stub server. Fake stands in for any interface by routing
 * every call to a function each test supplies, so a test registers only the answers its rule
 * reads. One test drives OrderRefresh's pushed-order check through such fakes. Another scans
 * method IL for SmartResolver.GetInstance calls made by view models and action handlers, then
 * checks that each requested type resolves after the setups run. The last ones run
 * GetLinkedItemServiceAgent against a one-shot local HttpListener, to see how status and body
 * become SmartException codes or the callback's value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;
using Shared;
using Xunit;

namespace MivaLin.Tests
{
    // Rules of the shared core, run against the app's own classes; interfaces the rule does not
    // exercise are filled by proxies that answer what each test gives them.
    public class SharedCoreTests
    {
        public class Fake : DispatchProxy
        {
            private Func<MethodInfo, object[], object> answer;

            public static T Of<T>(Func<MethodInfo, object[], object> answer = null)
            {
                // DispatchProxy.Create needs T to be an interface. A null answer gives every
                // method its default result.
                var proxy = Create<T, Fake>();
                ((Fake)(object)proxy).answer = answer;
                return proxy;
            }

            protected override object Invoke(MethodInfo method, object[] args)
            {
                var result = answer?.Invoke(method, args);
                var type = method.ReturnType;
                // When the answer gives null, a value-type return gets its default, such as 0 or
                // false, because null can't stand for one. Void and reference returns stay null.
                return result ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
            }
        }

        [Theory]
        [InlineData(OrderStatus.Pending, true)]
        [InlineData(OrderStatus.Locked, true)]
        [InlineData(OrderStatus.Active, false)]
        [InlineData(OrderStatus.Validated, false)]
        public void RefreshedOrderThatWasPushedGoesToPaymentInsteadOfRefreshing(OrderStatus statusAfterLookup, bool pushed)
        {
            var order = new SmartOrder { id = 7, status = OrderStatus.Active };
            int payments = 0;
            // The current order is the one local order, so the lookup callback's status change is
            // what the pushed check reads.
            SmartResolver.RegisterSingleton(Fake.Of<ITransactionLifecycleManager>((m, a) => m.Name == "GetSmartOrder" ? order : null));
            SmartResolver.RegisterSingleton(Fake.Of<IUserLifecycleManager>());
            SmartResolver.RegisterSingleton(Fake.Of<IPaymentOptionsManager>((m, a) => { if (m.Name == "HandlePaymentOption") payments++; return null; }));
            SmartOrder lookedUp = null;
            bool refreshed = false;

            // The lookup callback stands in for the server reload: it sets the status under test
            // and reports the reload done. Pending and Locked must go to payment once without
            // refreshing; Active and Validated must refresh.
            new OrderRefresh().CheckOrderPushed((current, reloaded, showLoader) =>
            {
                lookedUp = current;
                order.status = statusAfterLookup;
                reloaded();
            }, () => refreshed = true, false);

            Assert.Same(order, lookedUp);
            Assert.Equal(pushed ? 1 : 0, payments);
            Assert.Equal(!pushed, refreshed);
        }

        [Fact]
        public void EveryActionHandlerTheViewModelsResolveAndEveryAgentTheHandlersResolveIsRegistered()
        {
            new SetupActionHandler().Register();
            new SetupServiceAgent().Register();
            new com.mivalin.android.Sampling.SamplingSetup().Initialize();
            new com.mivalin.payment.PaymentTower.core.PaymnetTowerBaseSetup().initialize();
            new com.mivalin.android.payment.cashier.CashierAndroidSetup().Initialize();
            var types = typeof(SmartResolver).Assembly.GetTypes();
            // Handler types requested by view models, nested types included (which covers their
            // lambdas), joined with agent types requested by handlers. Duplicates are dropped.
            var asked = types.Where(t => t.Name.EndsWith("ViewModel") || t.DeclaringType?.Name.EndsWith("ViewModel") == true)
                .SelectMany(ResolvedTypes).Where(t => typeof(IActionHandlerBase).IsAssignableFrom(t))
                .Concat(types.Where(t => typeof(IActionHandlerBase).IsAssignableFrom(t) || typeof(IActionHandlerBase).IsAssignableFrom(t.DeclaringType))
                    .SelectMany(ResolvedTypes).Where(t => typeof(IServiceAgentBase).IsAssignableFrom(t)))
                .Distinct().ToList();

            Assert.Contains(typeof(ISignInActionHandler), asked);
            Assert.Contains(typeof(ISignInServiceAgent), asked);
            // GetInstance<T> is called through reflection for each type; a type counts as missing
            // when the result is not an instance of it, a null included.
            var missing = asked.Where(t => !t.IsInstanceOfType(typeof(SmartResolver).GetMethod("GetInstance").MakeGenericMethod(t).Invoke(null, null)));
            Assert.True(!missing.Any(), string.Join(", ", missing.Select(t => t.FullName)));
        }

        // The T of every SmartResolver.GetInstance<T>() call in the type's method bodies (lambdas
        // included, as they are methods of nested types).
        private static IEnumerable<Type> ResolvedTypes(Type type)
        {
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            foreach (var method in type.GetMethods(all).Cast<MethodBase>().Concat(type.GetConstructors(all)))
            {
                var il = method.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
                // Stops while the four token bytes after the opcode still fit in the array.
                for (int i = 0; i + 4 < il.Length; i++)
                {
                    // A byte scan can also match inside other instructions' operands, which is why
                    // resolve failures are caught and skipped below.
                    if (il[i] != OpCodes.Call.Value || il[i + 4] != 0x2B) continue;
                    MethodBase called = null;
                    // The type's and method's generic arguments are passed so tokens inside
                    // generic code can resolve.
                    try { called = type.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1), type.IsGenericType ? type.GetGenericArguments() : null, method.IsGenericMethod ? method.GetGenericArguments() : null); }
                    catch (ArgumentException) { }
                    if (called?.DeclaringType == typeof(SmartResolver) && called.Name == "GetInstance") yield return called.GetGenericArguments()[0];
                }
            }
        }

        /// <summary>
        /// The cases: an HTTP 200 whose header reports an error gives that header's code, 311. Any
        /// other status gives 80 followed by the status, whatever the body holds. Nothing listening
        /// gives 701.
        /// </summary>
        [Theory]
        [InlineData(200, "{\"header\":{\"status\":\"Error\",\"code\":311,\"level\":\"Error\"}}", 311)]
        [InlineData(401, "{}", 80401)]
        [InlineData(404, "{\"level\":0,\"code\":5,\"message\":\"m\",\"description\":\"d\"}", 80404)]
        [InlineData(500, "not json", 80500)]
        [InlineData(0, null, 701)]
        public async Task ServiceAgentErrorsReachTheCallerAsSmartExceptionCodes(int httpStatus, string body, int code)
        {
            var exception = await Assert.ThrowsAnyAsync<SmartException>(() => CallLinkedItemsAgent(httpStatus, body, null));
            Assert.Equal(code, exception.code);
        }

        [Fact]
        public async Task ServiceAgentOkAnswerReachesTheCallback()
        {
            Dictionary<string, string[]> map = null;
            await CallLinkedItemsAgent(200, "{\"header\":{\"status\":\"Ok\"},\"barcodeMap\":{\"A\":[\"B\",\"C\"]}}", m => map = m);
            Assert.Equal(new[] { "B", "C" }, map["A"]);
        }

        // Runs the app's linked-items agent against a loopback listener answering once with the
        // status and body; status 0 means nothing listens on the port.
        private static async Task CallLinkedItemsAgent(int httpStatus, string body, Action<Dictionary<string, string[]>> callback)
        {
            // Binding to port 0 and stopping gets a free port. For status 0 it stays closed, so
            // the connection is refused.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            SmartResolver.RegisterSingleton(Fake.Of<IApplicationLifecycleManager>((m, a) => m.Name == "GetServerIp" ? "http://127.0.0.1:" + port : null));
            SmartResolver.RegisterSingleton(Fake.Of<IHttpMassegeHandlerProvider>((m, a) => new HttpClientHandler()));
            SmartResolver.RegisterSingleton(Fake.Of<INetworkExceptionResolver>());
            SmartResolver.RegisterSingleton(Fake.Of<ILanguageUtil>((m, a) => m.Name == "LocalizedString" ? a[0] : null));
            // Cart type text is passed back unchanged, so parsing needs no configuration.
            SmartResolver.RegisterSingleton(Fake.Of<ICartTypesConfiguration>((m, a) => m.Name == "ParseCartTypeText" ? a[0] : null));
            // The app's own URL provider, so the request goes to the real service path checked
            // below.
            SmartResolver.RegisterSingleton<IServiceUrlProvider>(new CoreServiceUrlProvider());

            HttpListener listener = null;
            // An already-finished null task, for the case where nothing listens.
            Task<string> served = Task.FromResult<string>(null);
            if (httpStatus != 0)
            {
                listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // Serves exactly one request, writes the body with the given status and returns
                // the path it was asked for.
                served = Task.Run(async () =>
                {
                    var context = await listener.GetContextAsync();
                    var path = context.Request.Url.AbsolutePath;
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.StatusCode = httpStatus;
                    await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                    context.Response.Close();
                    return path;
                });
            }
            try
            {
                var agent = new GetLinkedItemServiceAgent();
                agent.Initialize(42, callback);
                await agent.Execute();
            }
            finally
            {
                // Runs even when the agent throws, so each case also checks the path requested.
                // Awaiting served waits for the reply to finish before the listener closes.
                if (listener != null) Assert.Equal("/services/v4/item/getlinkedbarcodes", await served);
                listener?.Close();
            }
        }
    }
}
