// Stands in for Android.OS.Handler (Mono.Android): posts run on the main thread (Application.MainThread), as a Handler of the main looper does.
using System;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        public bool Post(Action action)
        {
            var main = Android.App.Application.MainThread;
            if (main == null)
                return false;
            main.Post(_ => action(), null);
            return true;
        }
    }
}
