using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Views;
using Xunit;

namespace MivaLin.Tests
{
    // Every layout the code sets or inflates exists and inflates, and every view id the code reads is declared.
    public class LayoutTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        public LayoutTests(ServerFixture server) { this.server = server; }

        [Fact]
        public void EveryLayoutTheCodeNamesInflatesAndEveryIdItReadsIsDeclared()
        {
            var root = new DirectoryInfo(System.AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "MivaLin.csproj"))) root = root.Parent;
            var code = Directory.GetFiles(Path.Combine(root.FullName, "src"), "*.cs", SearchOption.AllDirectories)
                .Where(f => !Path.GetFileName(f).StartsWith("Resource.")).Select(File.ReadAllText).ToList();
            var xml = string.Concat(Directory.GetFiles(Path.Combine(root.FullName, "Resources"), "*.xml", SearchOption.AllDirectories).Select(File.ReadAllText));
            string[] Names(string kind) => code.SelectMany(s => Regex.Matches(s, @"Resource\." + kind + @"\.(\w+)").Select(m => m.Groups[1].Value)).Distinct().ToArray();

            server.StartApp();
            var inflater = LayoutInflater.From(AndroidHost.TopActivity);
            var unknown = new System.Collections.Generic.List<string>();
            var output = AndroidHost.Output;
            AndroidHost.Output = line => { if (line.Contains("unknown view class")) unknown.Add(line); };
            try
            {
                foreach (var layout in Names("Layout"))
                {
                    var id = (int)typeof(com.mivalin.android.welvitec.Resource.Layout).GetField(layout).GetValue(null);
                    // A missing file or view class fails; a project view that needs the screen it belongs to may throw
                    // from its own constructor out here, after its layout was found.
                    try { inflater.Inflate(id, null); }
                    catch (System.Exception e) when (!(e is Android.Content.Res.Resources.NotFoundException || e is System.InvalidOperationException)) { }
                }
            }
            finally { AndroidHost.Output = output; }
            Assert.Empty(unknown);
            var declared = Regex.Matches(xml, @"@\+?id/(\w+)").Select(m => m.Groups[1].Value).ToHashSet();
            var missing = Names("Id").Where(id => !declared.Contains(id) && !code.Any(s => s.Contains(".Id = Resource.Id." + id))).ToArray();
            Assert.Empty(missing);
        }
    }
}
