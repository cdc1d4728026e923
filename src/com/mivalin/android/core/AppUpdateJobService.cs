using System;
using Android.App;
using Android.App.Job;
using Android.Content;
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.android.core
{
    [Service(Permission = "android.permission.BIND_JOB_SERVICE", Exported = true)]
    public class AppUpdateJobService : JobService
    {
        JobParameters @params;

        public override bool OnStartJob(JobParameters @params)
        {
            this.@params = @params;
            TimeSpan currentTime = DateTime.Now.TimeOfDay;
            TimeSpan lowerBounds = new TimeSpan(2, 30, 0);   //lowerBounds = 2:30 AM
            TimeSpan upperBounds = new TimeSpan(3, 31, 0);
            // We want to check and possibly update the app each day
            // between 2:30AM and 3:31AM only.
            if (TimeSpan.Compare(currentTime, lowerBounds) == -1 || TimeSpan.Compare(currentTime, upperBounds) == 1)
            {
                // Outside the 2:30 to 3:31 window the job reports itself finished at once, with
                // nothing rescheduled for this run.
                return false;
            }

            // The update check runs asynchronously after OnStartJob has already returned, and
            // JobFinished is called once the check completes, directly or from OnUpdateComplete.
            shouldUpdate((update) =>
            {
                if (!update)
                {
                    JobFinished(@params, false);
                    return;
                }
                var appUpdateCheckHandler = SmartResolver.GetInstance<ICheckForUpdatesExecuter>();
                if (appUpdateCheckHandler == null)
                {
                    JobFinished(@params, false);
                    return;
                }
                appUpdateCheckHandler.Initialize(null, OnUpdateComplete);
                appUpdateCheckHandler.Execute();
            });
            

            return true;
        }

        private void OnUpdateComplete(bool success)
        {
            // The job is periodic, so the next check is its next run, not a back-off retry.
            JobFinished(@params, false);
        }

        public override bool OnStopJob(JobParameters @params)
        {
            return true;
        }

        /// <summary>
        /// Refreshes the mobile configuration first, so the shouldUpdateHhdAppVersion flag read
        /// afterwards reflects the server; a missing configuration counts as "don't update".
        /// </summary>
        private async void shouldUpdate(System.Action<bool> completion)
        {
            var appConfigurationService = SmartResolver.GetInstance<IMobileConfigurationActionHandler>();
            var applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
            appConfigurationService.initialize();

            var result = await appConfigurationService.ExecuteAsync();
            var generalConfig = applicationLifecycleManager.GetAppConfiguration()?.generalConfiguration;
            completion(generalConfig?.shouldUpdateHhdAppVersion ?? false);
        }

    }
}
