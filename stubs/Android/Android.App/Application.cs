// Stands in for Android.App.Application (Mono.Android), plus the hooks through which the host program plays Android's part:
//   Android.App.Application.Context           the application context; the host sets it before it starts the first activity.
//   Android.App.Application.ActivityStarter   Action<Intent>: Context.StartActivity(intent) hands every intent to it; the host
//                                            creates intent.Component (an Activity type), sets its Intent and calls
//                                            PerformCreate/PerformResume, as Android does.
//   Android.App.Application.ActivityFinisher  Action<Activity>: Activity.Finish() reports the finishing activity to it; the host
//                                            then calls PerformPause/PerformDestroy and shows the activity below.
//   Android.App.Application.PackageNameValue  the package name every Context reports.
//   Android.App.Application.MainThread        the main thread's SynchronizationContext; the host sets it. Activity.RunOnUiThread
//                                            and Handler.Post hand their work to it, as Android's main looper runs it.
using System;
using System.Threading;
using Android.Content;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public static Context Context { get; set; }

        public static Action<Intent> ActivityStarter { get; set; }

        public static Action<Activity> ActivityFinisher { get; set; }

        public static string PackageNameValue { get; set; } = "com.veltelio.mac";

        public static SynchronizationContext MainThread { get; set; }
    }
}
