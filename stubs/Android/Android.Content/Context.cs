// Stands in for Android.Content.Context and ContextWrapper (Mono.Android).
// Starting an activity hands the intent to the host through Android.App.Application.ActivityStarter;
// starting a service creates it (once) and runs its OnCreate/OnStartCommand, as Android's activity manager does.
using System;
using System.IO;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public virtual string PackageName => Android.App.Application.PackageNameValue;

        public virtual Context ApplicationContext => Android.App.Application.Context ?? this;

        public virtual void StartActivity(Intent intent)
        {
            Android.App.Application.ActivityStarter?.Invoke(intent);
        }

        public virtual ComponentName StartService(Intent service) => Android.App.Service.Start(this, service);

        public virtual ComponentName StartForegroundService(Intent service) => Android.App.Service.Start(this, service);

        public virtual bool StopService(Intent service) => Android.App.Service.Stop(service.Component);

        /// <summary>
        /// The app's private data folder on this machine: MAC_APP_DATA if set, else a MobileAlarmCentral folder
        /// under the user's local application data (the same folder the Xamarin.Essentials stand-in uses).
        /// </summary>
        internal static string DataDirectory { get; } =
            Environment.GetEnvironmentVariable("MAC_APP_DATA") is string folder && folder.Length > 0
                ? folder
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "MobileAlarmCentral");

        /// <summary>The app's private files folder (Android's getFilesDir).</summary>
        public virtual Java.IO.File FilesDir
        {
            get
            {
                Directory.CreateDirectory(DataDirectory);
                return new Java.IO.File(DataDirectory);
            }
        }

        /// <summary>The app's folder on shared storage (Android's getExternalFilesDir), created on demand.</summary>
        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            string path = Path.Combine(DataDirectory, "external", type ?? string.Empty);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        public ContextWrapper(Context baseContext)
        {
            BaseContext = baseContext;
        }

        public Context BaseContext { get; }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Java.Lang.Class cls)
        {
            ClassName = cls?.Type?.FullName;
            Type = cls?.Type;
        }

        internal ComponentName(Type type)
        {
            ClassName = type?.FullName;
            Type = type;
        }

        public string ClassName { get; }

        internal Type Type { get; }
    }
}
