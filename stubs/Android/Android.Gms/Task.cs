// Stands in for Android.Gms.Tasks.Task and IOnCompleteListener (Xamarin.GooglePlayServices.Tasks): a result that listeners get once it is complete.
using System.Collections.Generic;

namespace Android.Gms.Tasks
{
    public interface IOnCompleteListener
    {
        void OnComplete(Task task);
    }

    public class Task : Java.Lang.Object
    {
        private readonly List<IOnCompleteListener> _listeners = new List<IOnCompleteListener>();

        public bool IsComplete { get; private set; }

        public bool IsSuccessful { get; private set; }

        public Java.Lang.Object Result { get; private set; }

        public Java.Lang.Exception Exception { get; private set; }

        /// <summary>Calls the listener at once when the task is complete, else when it completes.</summary>
        public Task AddOnCompleteListener(IOnCompleteListener listener)
        {
            lock (_listeners)
            {
                if (!IsComplete)
                {
                    _listeners.Add(listener);
                    return this;
                }
            }
            // A listener added after completion runs at once on the adding thread, and waiting
            // listeners run on the thread that completes the task, unlike the Play services Task,
            // which posts listeners to the main thread.
            listener.OnComplete(this);
            return this;
        }

        internal void SetResult(Java.Lang.Object result) => Complete(true, result, null);

        internal void SetException(Java.Lang.Exception exception) => Complete(false, null, exception);

        private void Complete(bool successful, Java.Lang.Object result, Java.Lang.Exception exception)
        {
            IOnCompleteListener[] listeners;
            lock (_listeners)
            {
                IsSuccessful = successful;
                Result = result;
                Exception = exception;
                IsComplete = true;
                listeners = _listeners.ToArray();
                _listeners.Clear();
            }
            foreach (var listener in listeners) listener.OnComplete(this);
        }
    }
}
