// Stands in for Firebase.Messaging.FirebaseMessaging, FirebaseMessagingService and RemoteMessage (Xamarin.Firebase.Messaging):
// the registration token of this installation is made once, kept in the app's files folder until deleted;
// a message is handed to the app's messaging service by whoever delivers it (OnMessageReceived).
using System;
using System.Collections.Generic;
using System.IO;
using Android.Gms.Tasks;

namespace Firebase.Messaging
{
    public class FirebaseMessaging : Java.Lang.Object
    {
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
                }
            }
            task.SetResult(new Java.Lang.String(token));
            return task;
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
    }
}
