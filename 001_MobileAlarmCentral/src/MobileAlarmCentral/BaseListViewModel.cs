/*
 * Loads a list of items through an overridable fetch and keeps them in one bound collection,
 * showing a busy state while it works. Both RefreshCommand and Start run RefeshAsync, and a
 * private flag stops a second run from starting while one is still awaiting. IsRefreshing marks a
 * pull-to-refresh and IsLoading marks any other load, so the two indicators never show together.
 * The merge into Items runs under a lock that every instance with the same T shares.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public abstract class BaseListViewModel<T> : BaseViewModel
    {
        /// <summary>
        /// Locker for the access of the items.
        /// </summary>
        protected static readonly object ItemsSyncRoot = new object();

        private bool _isRefreshing;
        /// <summary>
        /// Set for the whole of RefeshAsync. It is cleared in its finally block and by Stop.
        /// </summary>
        private bool _isRefreshRunning;
        private ICommand mRefreshCommand;
        private ObservableCollection<T> mItems;

        public BaseListViewModel()
        {
            // The command starts RefeshAsync without waiting for it, so the re-entry guard inside
            // RefeshAsync is the only thing that stops overlapping refreshes.
            RefreshCommand = new Command(async () => await RefeshAsync().ConfigureAwait(false));
        }

        /// <summary>
        /// Gets or sets a value indicating whether the refreshing is in progress.
        /// </summary>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                if (_isRefreshing == value)
                    return;

                ChangeAndNotify(ref _isRefreshing, value, nameof(IsRefreshing));
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        /// <summary>
        /// Gets or sets the RefreshCommand.
        /// </summary>
        public ICommand RefreshCommand
        {
            get => mRefreshCommand;
            private set
            {
                if (Equals(mRefreshCommand, value))
                    return;
                mRefreshCommand = value;
                OnPropertyChanged(nameof(RefreshCommand));
            }
        }

        /// <summary>
        /// Gets or sets the databound items.
        /// </summary>
        public ObservableCollection<T> Items
        {
            get => mItems;
            private set
            {
                if (Equals(Items, value))
                    return;
                mItems = value;
                OnItemsChanged();
                OnPropertyChanged(nameof(Items));
            }
        }

        /// <summary>
        /// The default returns null, which RefeshAsync reads as no data: Items is left as it is and
        /// IsError is still cleared. Derived classes override this to supply items.
        /// </summary>
        protected virtual Task<T[]> GetItemsAsync()
        {
            return Task.FromResult<T[]>(null);
        }

        protected void OnItemsChanged()
        {
            OnPropertyChanged(nameof(Items));
        }

        public async Task RefeshAsync()
        {
            // A call made while another refresh is awaiting returns at once and does nothing.
            if (_isRefreshRunning)
                return;

            try
            {
                _isRefreshRunning = true;

                // A refresh started by the pull gesture already has IsRefreshing true, so
                // IsLoading stays false and only one indicator shows.
                IsLoading = !IsRefreshing;

                T[] items = await GetItemsAsync();

                if (items != null)
                {
                    // The lock is static, so it is per closed type T and shared by all of that
                    // type's instances.
                    lock (ItemsSyncRoot)
                    {
                        // The first load creates the collection. Later loads edit the same
                        // collection so bindings keep their reference. Old 5 and new 3: indexes 0
                        // to 2 are overwritten, then 2 items are removed from the end. Old 2 and
                        // new 4: indexes 0 and 1 are overwritten and 2 more are appended.
                        if (Items == null)
                            Items = new ObservableCollection<T>(items);
                        else
                        {
                            // Existing items are overwritten in place and new ones are appended.
                            // If fewer items come back, the extra old items are removed.
                            int j = 0;
                            int count = Items.Count;
                            foreach (T item in items)
                            {
                                if (j < count)
                                    Items[j] = item;
                                else
                                    Items.Add(item);
                                j++;
                            }
                            while (Items.Count > items.Length)
                                Items.RemoveAt(Items.Count - 1);
                        }
                    }
                    OnItemsChanged();

                }
                // IsError is cleared only on success. An exception skips this line and sets
                // IsError in the catch.
                IsError = false;
            }
            catch (Exception)
            {
                IsError = true;
            }
            finally
            {
                // Runs after success, after a null result and after an exception, so every flag is
                // reset.
                IsRefreshing = IsLoading = _isRefreshRunning = false;
            }
        }

        public override void Start()
        {
            // The refresh is queued on the main thread and its task is discarded. RefeshAsync
            // catches its own exceptions.
            Device.BeginInvokeOnMainThread(() => _ = RefeshAsync());
        }

        public override void Stop()
        {
            // Clearing the flag lets a later Start refresh again. A refresh that is already
            // running still finishes and can still change Items.
            IsRefreshing = IsLoading = _isRefreshRunning = false;
            base.Stop();
        }
    }
}
