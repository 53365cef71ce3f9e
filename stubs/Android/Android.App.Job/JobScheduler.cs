// Stands in for Android.App.Job.JobScheduler, JobInfo(+Builder), JobParameters, JobService and NetworkType (Mono.Android):
// a scheduled job runs after its minimum latency on the job service's instance (created if not running).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Android.App.Job
{
    public enum NetworkType
    {
        None = 0,
        Any = 1,
        Unmetered = 2,
    }

    public class JobInfo : Java.Lang.Object
    {
        public int Id { get; private set; }
        public ComponentName Service { get; private set; }
        public NetworkType NetworkType { get; private set; }
        public bool IsRequireCharging { get; private set; }
        public long MinLatencyMillis { get; private set; }
        public long MaxExecutionDelayMillis { get; private set; }
        public PersistableBundle Extras { get; private set; } = new PersistableBundle();

        public class Builder : Java.Lang.Object
        {
            private readonly JobInfo _info = new JobInfo();

            public Builder(int jobId, ComponentName jobService)
            {
                _info.Id = jobId;
                _info.Service = jobService;
            }

            public Builder SetRequiredNetworkType(NetworkType networkType)
            {
                _info.NetworkType = networkType;
                return this;
            }

            public Builder SetRequiresCharging(bool requiresCharging)
            {
                _info.IsRequireCharging = requiresCharging;
                return this;
            }

            public Builder SetMinimumLatency(long minLatencyMillis)
            {
                _info.MinLatencyMillis = minLatencyMillis;
                return this;
            }

            public Builder SetOverrideDeadline(long maxExecutionDelayMillis)
            {
                _info.MaxExecutionDelayMillis = maxExecutionDelayMillis;
                return this;
            }

            public Builder SetExtras(PersistableBundle extras)
            {
                _info.Extras = extras;
                return this;
            }

            /// <summary>
            /// Build hands back the builder's single JobInfo, so setters called later still change
            /// it; Android's Build returns a new JobInfo each time.
            /// </summary>
            public JobInfo Build() => _info;
        }
    }

    public class JobParameters : Java.Lang.Object
    {
        internal JobParameters(JobInfo job)
        {
            Job = job;
        }

        internal JobInfo Job { get; }

        public int JobId => Job.Id;

        public PersistableBundle Extras => Job.Extras;
    }

    public abstract class JobService : Service
    {
        public abstract bool OnStartJob(JobParameters @params);

        public abstract bool OnStopJob(JobParameters @params);

        public void JobFinished(JobParameters @params, bool wantsReschedule)
        {
            // wantsReschedule is ignored and the job is only dropped; Android reschedules it with
            // backoff when it is true.
            JobScheduler.Finished(@params.Job);
        }
    }

    public class JobScheduler : Java.Lang.Object
    {
        public const int ResultSuccess = 1;
        public const int ResultFailure = 0;

        private static readonly Dictionary<JobInfo, CancellationTokenSource> Pending = new Dictionary<JobInfo, CancellationTokenSource>();

        internal JobScheduler()
        {
        }

        public IList<JobInfo> AllPendingJobs
        {
            get
            {
                lock (Pending) return Pending.Keys.ToList();
            }
        }

        /// <summary>Replaces a job of the same id and runs it after its minimum latency.</summary>
        public int Schedule(JobInfo job)
        {
            var cts = new CancellationTokenSource();
            lock (Pending)
            {
                foreach (var same in Pending.Keys.Where(j => j.Id == job.Id).ToList()) Cancel(same);
                Pending[job] = cts;
            }
            // Only the minimum latency is waited for, and network, charging and override deadline
            // are ignored; Android holds the job until its constraints are met or its deadline
            // passes.
            Task.Delay(TimeSpan.FromMilliseconds(job.MinLatencyMillis), cts.Token).ContinueWith(t =>
            {
                if (t.IsCanceled) return;
                var service = (JobService)Service.GetOrCreate(job.Service.Type);
                if (!service.OnStartJob(new JobParameters(job))) Finished(job);
            });
            return ResultSuccess;
        }

        public void Cancel(int jobId)
        {
            lock (Pending)
                foreach (var job in Pending.Keys.Where(j => j.Id == jobId).ToList()) Cancel(job);
        }

        public void CancelAll()
        {
            lock (Pending)
                foreach (var job in Pending.Keys.ToList()) Cancel(job);
        }

        /// <summary>
        /// Cancelling only stops a job that is still waiting; a started job never gets OnStopJob,
        /// which Android calls when a running job is cancelled.
        /// </summary>
        private static void Cancel(JobInfo job)
        {
            Pending[job].Cancel();
            Pending.Remove(job);
        }

        internal static void Finished(JobInfo job)
        {
            lock (Pending) Pending.Remove(job);
        }
    }
}
