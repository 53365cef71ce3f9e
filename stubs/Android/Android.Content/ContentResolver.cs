// Stands in for Android.Content.ContentResolver (Mono.Android): content observers registered per URI, told of changes.
using System.Collections.Generic;
using Android.Database;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        private readonly List<(string Uri, bool Descendants, ContentObserver Observer)> _observers = new List<(string, bool, ContentObserver)>();

        public void RegisterContentObserver(Android.Net.Uri uri, bool notifyForDescendants, ContentObserver observer)
        {
            lock (_observers)
                _observers.Add((uri.ToString(), notifyForDescendants, observer));
        }

        public void UnregisterContentObserver(ContentObserver observer)
        {
            lock (_observers)
                _observers.RemoveAll(o => o.Observer == observer);
        }

        /// <summary>Tells each observer registered for the URI (or, with descendants, for a parent of it) that it changed.</summary>
        public void NotifyChange(Android.Net.Uri uri, ContentObserver observer)
        {
            string changed = uri.ToString();
            var targets = new List<ContentObserver>();
            lock (_observers)
            {
                foreach (var o in _observers)
                {
                    if (o.Observer == observer && !o.Observer.DeliverSelfNotifications()) continue;
                    if (changed == o.Uri || (o.Descendants && changed.StartsWith(o.Uri + "/"))) targets.Add(o.Observer);
                }
            }
            foreach (var target in targets) target.OnChange(target == observer);
        }
    }
}
