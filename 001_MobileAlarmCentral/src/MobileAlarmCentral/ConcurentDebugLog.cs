namespace MobileAlarmCentral
{
    using System.Collections.Concurrent;
    using System.Collections.Specialized;
    using System.Linq;

    /// <summary>
    /// Class that contains INotifyCollectionChanged.
    /// </summary>
    public class ConcurentDebugLog : ConcurrentQueue<string>, INotifyCollectionChanged
    {
        /// <summary>
        /// Bool for if there is a read-only. (Unused)
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Items are kept in this inner queue and mirrored in the inherited queue, which
        /// enumeration reads. Items queued through the base type (Enqueue) reach only the
        /// inherited queue.
        /// </summary>
        private readonly ConcurrentQueue<string> _listImplementation = new ConcurrentQueue<string>();

        /// <summary>
        /// Collection changed event handler.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Raises the CollectionChanged event.
        /// </summary>
        /// <param name="e">Collection changed event arguments.</param>
        private void OnChanged(NotifyCollectionChangedEventArgs e)
        {
            // Raised on the calling thread. UI handlers must switch to the main thread themselves.
            CollectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Add items as strings.
        /// </summary>
        /// <param name="item">Here are the added items.</param>
        public new void Add(string item)
        {
            // Hides the base Add, so it only takes effect when called through a ConcurentDebugLog
            // reference.
            _listImplementation.Enqueue(item);
            base.Enqueue(item);
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        }

        /// <summary>
        /// Getting all items as strings.
        /// </summary>
        /// <returns>A list of all items.</returns>
        public string[] GetAllItems()
        {
            // A snapshot copy, safe to enumerate while other threads keep adding.
            return _listImplementation.ToArray();
        }

        /// <summary>
        /// Additional function to determine how many items are in the repo.
        /// </summary>
        /// <returns>Count, the number of items.</returns>
        public int Count()
        {
            // Reads the inner queue, not the inherited Count property.
            return _listImplementation.Count;
        }

        /// <summary>
        /// Delete all items in the repo.
        /// </summary>
        public new void Clear()
        {
            // Raises Reset, not per-item removes, so bound lists reload completely.
            _listImplementation.Clear();
            string removed;
            while (base.TryDequeue(out removed))
            {
            }

            OnChanged(new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Reset));
        }
    }
}
