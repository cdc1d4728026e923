/*
 * Drives the app's periodic update job through the host's JobScheduler and checks the update check
 * it performs. The local clock is moved by setting the TZ variable to an Etc/GMT zone and clearing
 * the cached time zone, which puts local time outside the job's window and then inside it. Host
 * output lines are watched to see when job 1 runs and finishes. The Requests helper records the
 * path of every outgoing HTTP request from its creation onward, so the test can show that the
 * out-of-window run sent nothing and that the check sent one version search.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using Android.App;
using Android.App.Job;
using Android.Content;
using com.mivalin.android.core;
using Shared;
using Xunit;

namespace MivaLin.Tests
{
    // The update job through the JobScheduler stand-in, and the update check as the job runs it.
    public class AppUpdateTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        public AppUpdateTests(ServerFixture server) { this.server = server; }

        [Fact]
        public void UpdateJobEndsAtOnceOutsideItsWindowAndTheUpdateCheckReachesTheInstaller()
        {
            // The app must reach the scan screen before the job is scheduled; the host dump is the
            // failure message.
            server.StartApp();
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is ScanCartView), AndroidHost.Dump());
            // Only requests sent from here on are recorded; the using disposes its subscriptions
            // when the test ends.
            using var requests = new Requests();
            // The original TZ, which may be null, is restored by both finally blocks.
            var tz = Environment.GetEnvironmentVariable("TZ");
            var scheduler = (JobScheduler)AndroidHost.Application.GetSystemService(Context.JobSchedulerService);
            // Id 1 is what the "job 1" log lines refer to; the period of 3600000 ms is one hour.
            var job = new JobInfo.Builder(1, new ComponentName(AndroidHost.Application, Java.Lang.Class.FromType(typeof(AppUpdateJobService)))).SetPeriodic(3600000).Build();
            try
            {
                // The clock at local noon, outside the job's 02:30-03:31 window.
                Environment.SetEnvironmentVariable("TZ", $"Etc/GMT{DateTime.UtcNow.Hour - 12:+0;-0}");
                // Without clearing the cache, TimeZoneInfo.Local keeps the zone read before TZ
                // changed.
                TimeZoneInfo.ClearCachedData();
                bool ran = false;
                var output = AndroidHost.Output;
                // The previous handler is chained so host output still reaches it while any line
                // reporting that job 1 ran is watched for.
                AndroidHost.Output = s => { ran |= s.Contains("job 1 ran"); output?.Invoke(s); };
                scheduler.Schedule(job);
                Assert.True(AndroidHost.RunUntil(() => ran));
                AndroidHost.Output = output;
                // Letting all pending work finish first means a request made after the job ended
                // would still be caught by the empty check.
                AndroidHost.RunUntilIdle();
                Assert.Empty(requests.Paths);
            }
            finally { Environment.SetEnvironmentVariable("TZ", tz); TimeZoneInfo.ClearCachedData(); }

            // The server's latest Android version (4.2.0) is newer than the app's: the package goes to the installer.
            bool? updated = null;
            var check = SmartResolver.GetInstance<ICheckForUpdatesExecuter>();
            // The check is driven directly here, with a null first argument; the callback receives
            // whether the update went through.
            check.Initialize(null, ok => updated = ok);
            check.Execute();
            Assert.True(AndroidHost.RunUntil(() => updated != null));
            Assert.True(updated);
            Assert.Equal(new[] { "/services/v4/maintenance/version/search" }, requests.Paths);
            Assert.Single(AndroidHost.ExternalIntents, i => i.Action == Intent.ActionInstallPackage);

            // Inside the window the job works on while the check runs, and is finished, not retried, once the package went to the installer.
            try
            {
                var now = DateTime.UtcNow;
                // The target local hour is 3 before half past and 2 after, so local time falls
                // within 02:30-03:30; +36, %24 and -12 bring the offset into -12..11. At 14:10
                // UTC: 14-3=11, 47%24=23, 23-12=11, Etc/GMT+11 reads 03:10.
                Environment.SetEnvironmentVariable("TZ", $"Etc/GMT{(now.Hour - (now.Minute < 30 ? 3 : 2) + 36) % 24 - 12:+0;-0}");
                TimeZoneInfo.ClearCachedData();
                var log = new List<string>();
                var output = AndroidHost.Output;
                // Output can arrive on other threads while the RunUntil predicate reads the list,
                // so both sides lock it.
                AndroidHost.Output = s => { lock (log) log.Add(s); output?.Invoke(s); };
                scheduler.Schedule(job);
                Assert.True(AndroidHost.RunUntil(() => { lock (log) return log.Any(s => s.Contains("job 1 finished")); }));
                AndroidHost.Output = output;
                // The run must report that the job keeps working, not that it ended at once as it
                // did at noon.
                Assert.Contains(log, s => s.Contains("job 1 ran") && s.EndsWith("works on"));
                Assert.DoesNotContain(log, s => s.Contains("reschedule"));
            }
            finally { Environment.SetEnvironmentVariable("TZ", tz); TimeZoneInfo.ClearCachedData(); }
        }

        // The paths of the HTTP requests the app sends while it lives.
        internal sealed class Requests : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>, IDisposable
        {
            readonly List<IDisposable> subscriptions = new List<IDisposable>();
            readonly List<string> paths = new List<string>();
            /// <summary>
            /// AllListeners also reports listeners that are created later, so HTTP listeners that
            /// appear after construction are caught.
            /// </summary>
            public Requests() => subscriptions.Add(DiagnosticListener.AllListeners.Subscribe(this));
            public string[] Paths { get { lock (paths) return paths.ToArray(); } }
            /// <summary>
            /// Only the HTTP handler's listener is subscribed; every subscription is kept so
            /// Dispose can end it.
            /// </summary>
            public void OnNext(DiagnosticListener l) { if (l.Name == "HttpHandlerDiagnosticListener") lock (subscriptions) subscriptions.Add(l.Subscribe(this)); }
            public void OnNext(KeyValuePair<string, object> e)
            {
                // The event payload is an anonymous object, so its Request property is read by
                // reflection; other events and payloads without a request are ignored.
                if (e.Key == "System.Net.Http.HttpRequestOut.Start" && e.Value.GetType().GetProperty("Request")?.GetValue(e.Value) is HttpRequestMessage m)
                    lock (paths) paths.Add(m.RequestUri.AbsolutePath);
            }
            public void OnCompleted() { }
            public void OnError(Exception error) { }
            public void Dispose() { lock (subscriptions) subscriptions.ForEach(s => s.Dispose()); }
        }
    }
}
