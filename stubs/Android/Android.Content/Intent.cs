// Stands in for Android.Content.Intent, IntentFilter and ActivityFlags (Mono.Android): an action, data, flags, extras and the component class to start.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionView = "android.intent.action.VIEW";

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            // packageContext is ignored and only the class is kept, without the package name that
            // Android's ComponentName holds.
            Component = type;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        /// <summary>The activity or service class the intent names (Android's ComponentName).</summary>
        public Type Component { get; set; }

        /// <summary>
        /// This bundle is never null and is the live one; Android's Extras is null until an extra
        /// is put, and otherwise returns a copy.
        /// </summary>
        public Bundle Extras { get; } = new Bundle();

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            Type = null;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            Extras.PutBoolean(name, value);
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            Extras.PutInt(name, value);
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            Extras.PutString(name, value);
            return this;
        }

        public bool GetBooleanExtra(string name, bool defaultValue) => Extras.GetBoolean(name, defaultValue);

        public int GetIntExtra(string name, int defaultValue) => Extras.GetInt(name, defaultValue);

        public string GetStringExtra(string name) => Extras.GetString(name);
    }

    public class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> _actions = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            _actions.Add(action);
        }

        public void AddAction(string action) => _actions.Add(action);

        public bool HasAction(string action) => _actions.Contains(action);
    }
}
