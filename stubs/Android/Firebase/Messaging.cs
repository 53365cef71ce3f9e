// Stands in for Firebase.Messaging.FirebaseMessaging, FirebaseMessagingService and RemoteMessage (Xamarin.Firebase.Messaging):
// the registration token of this installation is made once, kept in the app's files folder until deleted, and a new one
// is handed to the app's messaging service (OnNewToken). The push service's side (Google's servers) is
// FirebaseMessaging.DeliverMessage: a data message for this installation's token starts the app's messaging service
// (the Service whose IntentFilter names com.google.firebase.MESSAGING_EVENT) with the data, and it calls OnMessageReceived.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Gms.Tasks;

namespace Firebase.Messaging
{
    public class FirebaseMessaging : Java.Lang.Object
    {
        internal const string MessagingEvent = "com.google.firebase.MESSAGING_EVENT";
        internal const string NewTokenAction = "com.google.firebase.messaging.NEW_TOKEN";
        private static readonly object Sync = new object();

        private FirebaseMessaging()
        {
        }

        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        private static string TokenFile => Path.Combine(Android.Content.Context.DataDirectory, "firebase_messaging_token");

        public Task GetToken()
        {
            var task = new Task();
            string token;
            bool isNew = false;
            lock (Sync)
            {
                if (File.Exists(TokenFile))
                {
                    token = File.ReadAllText(TokenFile);
                }
                else
                {
                    token = Guid.NewGuid().ToString("N") + ":" + Guid.NewGuid().ToString("N");
                    Directory.CreateDirectory(Path.GetDirectoryName(TokenFile));
                    File.WriteAllText(TokenFile, token);
                    isNew = true;
                }
            }
            task.SetResult(new Java.Lang.String(token));
            if (isNew)
            {
                var intent = new Intent(NewTokenAction);
                intent.PutExtra("token", token);
                StartMessagingService(intent);
            }
            return task;
        }

        /// <summary>
        /// The push service delivering a data message to this installation: when it has a token, the app's messaging
        /// service is started with the data as the intent's extras. False (nothing delivered) when there is no token,
        /// as a message can only be sent to a registered token.
        /// </summary>
        public static bool DeliverMessage(IDictionary<string, string> data)
        {
            lock (Sync)
            {
                if (!File.Exists(TokenFile)) return false;
            }
            var intent = new Intent(MessagingEvent);
            foreach (var item in data) intent.PutExtra(item.Key, item.Value);
            return StartMessagingService(intent);
        }

        private static bool StartMessagingService(Intent intent)
        {
            var context = Android.App.Application.Context;
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a =>
                {
                    try { return a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
                })
                .FirstOrDefault(t => typeof(FirebaseMessagingService).IsAssignableFrom(t) && !t.IsAbstract
                    && t.GetCustomAttributes<IntentFilterAttribute>(false).Any(f => f.Actions.Contains(MessagingEvent)));
            if (context == null || type == null) return false;
            intent.Component = type;
            context.StartService(intent);
            return true;
        }

        public Task DeleteToken()
        {
            var task = new Task();
            lock (Sync)
            {
                if (File.Exists(TokenFile)) File.Delete(TokenFile);
            }
            task.SetResult(null);
            return task;
        }
    }

    public class RemoteMessage : Java.Lang.Object
    {
        private RemoteMessage(IDictionary<string, string> data)
        {
            Data = data;
        }

        public IDictionary<string, string> Data { get; }

        public class Builder : Java.Lang.Object
        {
            private readonly Dictionary<string, string> _data = new Dictionary<string, string>();

            public Builder(string to)
            {
            }

            public Builder AddData(string key, string value)
            {
                _data[key] = value;
                return this;
            }

            public RemoteMessage Build() => new RemoteMessage(new Dictionary<string, string>(_data));
        }
    }

    public class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnNewToken(string token)
        {
        }

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        /// <summary>Hands a new token or a message (the intent's extras) to OnNewToken or OnMessageReceived.</summary>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent?.Action == FirebaseMessaging.NewTokenAction)
            {
                OnNewToken(intent.GetStringExtra("token"));
            }
            else if (intent?.Action == FirebaseMessaging.MessagingEvent)
            {
                var builder = new RemoteMessage.Builder(null);
                foreach (var key in intent.Extras.KeySet().ToList()) builder.AddData(key, intent.Extras.GetString(key));
                OnMessageReceived(builder.Build());
            }
            return StartCommandResult.NotSticky;
        }
    }
}
