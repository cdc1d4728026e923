// Stands in for Android's job scheduler (Android.App.Job) and the Java class handle a job's component is named by.
using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.App.Job
{
    public class JobInfo : Java.Lang.Object
    {
        JobInfo(int id, ComponentName service) { Id = id; Service = service; }
        public int Id { get; }
        public ComponentName Service { get; }
        public long IntervalMillis { get; private set; }

        public sealed class Builder : Java.Lang.Object
        {
            readonly JobInfo job;
            public Builder(int jobId, ComponentName jobService) { job = new JobInfo(jobId, jobService); }
            public Builder SetPeriodic(long intervalMillis) { job.IntervalMillis = intervalMillis; return this; }
            public JobInfo Build() => job;
        }
    }

    // The system's scheduler: a scheduled job runs on the UI thread when due (a second after it is scheduled, as the system
    // gets to it, then every period), as the service's OnStartJob; scheduling the same id again replaces the job. Jobs live
    // as long as the host's process.
    public class JobScheduler : Java.Lang.Object
    {
        public const int ResultSuccess = 1;
        internal static readonly JobScheduler Instance = new JobScheduler();
        readonly System.Collections.Generic.Dictionary<int, object> tokens = new System.Collections.Generic.Dictionary<int, object>();

        public int Schedule(JobInfo job)
        {
            lock (tokens)
            {
                if (tokens.TryGetValue(job.Id, out var old)) Looper.MainLooper.RemoveToken(old);
                tokens[job.Id] = new object();
                Run(job, tokens[job.Id], 1000);
            }
            return ResultSuccess;
        }

        void Run(JobInfo job, object token, long delayMs) => Looper.MainLooper.Enqueue(() =>
        {
            var service = (JobService)Activator.CreateInstance(job.Service.Type);
            service.BaseContext = AndroidHost.Application;
            bool goesOn = service.OnStartJob(new JobParameters(job.Id));
            AndroidHost.Log("I", "JobScheduler", $"job {job.Id} ran {job.Service.ClassName}, OnStartJob: {(goesOn ? "works on" : "done")}");
            if (job.IntervalMillis > 0) Run(job, token, job.IntervalMillis);
        }, delayMs, token);
    }
}

namespace Java.Lang
{
    public sealed class Class : Object
    {
        Class(System.Type type) { Type = type; }
        internal System.Type Type { get; }
        public string Name => Type.FullName;
        public static Class FromType(System.Type type) => new Class(type);
    }
}
