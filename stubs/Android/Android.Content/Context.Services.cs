// Stands in for Context.GetSystemService, receivers and broadcasts of Android.Content.Context (Mono.Android):
// one system-wide instance of each service; registered receivers get the broadcasts whose action their filter names;
// sticky broadcasts (the battery state) are returned by RegisterReceiver.
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.App.Job;
using Android.Content.Res;
using Android.Media;
using Android.OS;

namespace Android.Content
{
    public abstract partial class Context
    {
        public const string PowerService = "power";
        public const string AudioService = "audio";
        public const string NotificationService = "notification";
        public const string JobSchedulerService = "jobscheduler";
        public const string VibratorService = "vibrator";

        private static readonly Dictionary<string, Java.Lang.Object> SystemServices = new Dictionary<string, Java.Lang.Object>();
        private static readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> Receivers = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();
        private static readonly Dictionary<string, Intent> StickyBroadcasts = new Dictionary<string, Intent>();
        private static readonly ContentResolver SharedContentResolver = new ContentResolver();
        private static AssetManager _assets;

        public ContentResolver ContentResolver => SharedContentResolver;

        public AssetManager Assets => _assets ??= new AssetManager();

        public Java.Lang.Object GetSystemService(string name)
        {
            lock (SystemServices)
            {
                if (!SystemServices.TryGetValue(name, out var service))
                {
                    switch (name)
                    {
                        case PowerService: service = new PowerManager(); break;
                        case AudioService: service = new AudioManager(); break;
                        case NotificationService: service = new NotificationManager(); break;
                        case JobSchedulerService: service = new JobScheduler(); break;
                        case VibratorService: service = new Vibrator(); break;
                        default: return null;
                    }
                    SystemServices[name] = service;
                }
                return service;
            }
        }

        /// <summary>Registers the receiver (when not null) and returns the sticky broadcast the filter matches, if any.</summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            if (receiver != null)
            {
                lock (Receivers)
                    Receivers.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(receiver, filter));
            }
            lock (StickyBroadcasts)
            {
                // The battery state is read once, only if no sticky broadcast exists yet, and is
                // never refreshed; Android keeps it current and rebroadcasts it as the battery
                // changes.
                if (StickyBroadcasts.Count == 0) StickyBroadcasts[Intent.ActionBatteryChanged] = BatteryChangedIntent();
                foreach (var sticky in StickyBroadcasts)
                {
                    if (filter.HasAction(sticky.Key)) return sticky.Value;
                }
            }
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Receivers)
            {
                if (Receivers.RemoveAll(r => r.Key == receiver) == 0)
                    throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
            }
        }

        public void SendBroadcast(Intent intent)
        {
            List<BroadcastReceiver> targets = new List<BroadcastReceiver>();
            lock (Receivers)
            {
                foreach (var r in Receivers)
                {
                    if (r.Value.HasAction(intent.Action)) targets.Add(r.Key);
                }
            }
            // Receivers run on the sender's thread before SendBroadcast returns; Android delivers
            // to registered receivers asynchronously on the main thread.
            foreach (var receiver in targets) receiver.OnReceive(this, intent);
        }

        public void SendStickyBroadcast(Intent intent)
        {
            lock (StickyBroadcasts)
                StickyBroadcasts[intent.Action] = intent;
            SendBroadcast(intent);
        }

        /// <summary>The battery state of this machine: its first battery under /sys/class/power_supply, else mains power.</summary>
        private static Intent BatteryChangedIntent()
        {
            var intent = new Intent(Intent.ActionBatteryChanged);
            intent.PutExtra(BatteryManager.ExtraScale, 100);
            const string supplies = "/sys/class/power_supply";
            string battery = null;
            if (Directory.Exists(supplies))
            {
                foreach (var dir in Directory.GetDirectories(supplies))
                {
                    if (File.Exists(Path.Combine(dir, "capacity"))) { battery = dir; break; }
                }
            }
            if (battery == null)
            {
                intent.PutExtra(BatteryManager.ExtraLevel, 100);
                intent.PutExtra(BatteryManager.ExtraStatus, (int)BatteryStatus.Full);
                intent.PutExtra(BatteryManager.ExtraPlugged, (int)BatteryPlugged.Ac);
                return intent;
            }
            int.TryParse(File.ReadAllText(Path.Combine(battery, "capacity")).Trim(), out int level);
            string status = File.Exists(Path.Combine(battery, "status")) ? File.ReadAllText(Path.Combine(battery, "status")).Trim() : "Unknown";
            intent.PutExtra(BatteryManager.ExtraLevel, level);
            intent.PutExtra(BatteryManager.ExtraStatus, (int)(status == "Charging" ? BatteryStatus.Charging : status == "Full" ? BatteryStatus.Full : status == "Discharging" ? BatteryStatus.Discharging : status == "Not charging" ? BatteryStatus.NotCharging : BatteryStatus.Unknown));
            // Any status other than Discharging, even Unknown, is reported as AC power; Android
            // tells AC, USB and wireless apart.
            intent.PutExtra(BatteryManager.ExtraPlugged, status == "Discharging" ? 0 : (int)BatteryPlugged.Ac);
            return intent;
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }
}
