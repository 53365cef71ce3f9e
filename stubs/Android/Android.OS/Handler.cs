// Stands in for Android.OS.Handler (Mono.Android): named only as a constructor argument; posts run on the thread pool.
using System;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        public bool Post(Action action)
        {
            System.Threading.Tasks.Task.Run(action);
            return true;
        }
    }
}
