// Stands in for Android.App.Service, StartCommandResult and StartCommandFlags (Mono.Android).
// Context.StartService/StartForegroundService create the service once and run OnCreate, then OnStartCommand each time;
// StopSelf/StopService run OnDestroy and drop it, as Android's activity manager does.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
    public enum StartCommandResult
    {
        NotSticky = 2,
        Sticky = 1,
        RedeliverIntent = 3,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2,
    }

    public abstract class Service : ContextWrapper
    {
        private static readonly Dictionary<Type, Service> Running = new Dictionary<Type, Service>();
        private int _lastStartId;

        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public virtual void OnDestroy()
        {
        }

        /// <summary>Posts the notification under the id, as a foreground service shows it.</summary>
        public void StartForeground(int id, Notification notification)
        {
            ((NotificationManager)GetSystemService(NotificationService)).Notify(id, notification);
        }

        public void StopSelf() => Stop(GetType());

        internal static ComponentName Start(Context context, Intent intent)
        {
            Type type = intent?.Component;
            if (type == null) return null;

            Service service;
            bool created = false;
            lock (Running)
            {
                if (!Running.TryGetValue(type, out service))
                {
                    service = (Service)Activator.CreateInstance(type);
                    Running[type] = service;
                    created = true;
                }
            }
            if (created) service.OnCreate();
            service.OnStartCommand(intent, 0, ++service._lastStartId);
            return new ComponentName(type);
        }

        /// <summary>The running instance of a service class, or null; the job scheduler runs jobs on it.</summary>
        internal static Service GetOrCreate(Type type)
        {
            Service service;
            lock (Running)
            {
                if (Running.TryGetValue(type, out service)) return service;
                service = (Service)Activator.CreateInstance(type);
                Running[type] = service;
            }
            service.OnCreate();
            return service;
        }

        internal static bool Stop(Type type)
        {
            Service service;
            lock (Running)
            {
                if (type == null || !Running.TryGetValue(type, out service)) return false;
                Running.Remove(type);
            }
            service.OnDestroy();
            return true;
        }
    }
}
