/*
 * Base for list view models that load items page by page into UnfilteredItems and show either that
 * list or a search result through Items. RefreshCommand calls GetPageAsync, which sets
 * CurrentPageNumber and then asks the subclass's GetItemsAsync for that page. While full pages
 * keep arriving, RefreshCommand is also offered as LoadMoreItemsCommand. Subclasses override
 * GetItemsAsync, GetFilteredItems and SortList, whose defaults return empty arrays. Both
 * collections are set up for cross-thread access because pages are added after
 * ConfigureAwait(false).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobileAlarmCentral
{
  public abstract class BasePagingListViewModel<T> : BaseSearchViewModel
  {
    private ObservableCollection<T> _unfilteredItems;
    private ObservableCollection<T> _items;
    private ICommand _loadMoreItemsCommand;
    private bool _isRefreshing;
    /// <summary>
    /// Pages are numbered from 1; a previous page of 0 means no page has been loaded yet.
    /// </summary>
    private int _currentPageNumber = 1;
    private int _previousPageNumber;

    public ObservableCollection<T> UnfilteredItems
    {
      get => this._unfilteredItems;
      private set
      {
        if (object.Equals(this.UnfilteredItems, value))
          return;
        this._unfilteredItems = value;
        this.OnPropertyChanged(nameof (UnfilteredItems));
      }
    }

    public ObservableCollection<T> Items
    {
      get => this._items;
      private set
      {
        if (object.Equals(this.Items, value))
          return;
        this._items = value;
        this.OnPropertyChanged(nameof (Items));
      }
    }

    public ICommand LoadMoreItemsCommand
    {
      get => this._loadMoreItemsCommand;
      set
      {
        if (object.Equals(this._loadMoreItemsCommand, value))
          return;
        this._loadMoreItemsCommand = value;
        this.OnPropertyChanged(nameof (LoadMoreItemsCommand));
      }
    }

    public bool IsRefreshing
    {
      get => this._isRefreshing;
      set
      {
        if (this._isRefreshing == value)
          return;
        this._isRefreshing = value;
        this.OnPropertyChanged(nameof (IsRefreshing));
      }
    }

    public int CurrentPageNumber
    {
      get => this._currentPageNumber;
      set
      {
        if (this._currentPageNumber == value)
          return;
        this._currentPageNumber = value;
        this.OnPropertyChanged(nameof (CurrentPageNumber));
      }
    }

    public int PreviousPageNumber
    {
      get => this._previousPageNumber;
      set
      {
        if (this._previousPageNumber == value)
          return;
        this._previousPageNumber = value;
        this.OnPropertyChanged(nameof (PreviousPageNumber));
      }
    }

        /// <summary>
        /// A page with at least this many items counts as full, so another page is assumed to
        /// exist; zero or less turns load-more off.
        /// </summary>
        public virtual int PageSize
        {
            get => 20;
        }

    public BasePagingListViewModel()
    {
      this.RenewItemsCollection();
      this.RenewUnfilteredItemsCollection();
    }

    public ICommand RefreshCommand => 
        new Command<int?>(async pageNumber =>
      {
        // Refreshing is skipped while search is visible, so that a filtered Items is not replaced
        // by the full list.
        if (this.IsRefreshing || this.IsSearchVisible)
          return;
        this.IsRefreshing = true;
        try
        {
          await GetPageAsync(pageNumber);
        }
        catch (Exception ex)
        {
        }
        finally
        {
          this.IsRefreshing = false;
        }
      });

    public override ICommand SearchCommand => new Command<string>(searchText =>
    {
      if (this.IsRefreshing)
        return;
      searchText = searchText?.Trim();
      if (string.IsNullOrEmpty(searchText))
      {
        // Items then shares the same collection as UnfilteredItems, not a copy; the next non-empty
        // search gives Items a new collection again.
        this.Items = this.UnfilteredItems;
      }
      else
      {
        this.RenewItemsCollection();
        this.GetFilteredItems(searchText).ForEach<T>(i => this.Items.Add(i));
      }
    });

    protected virtual Task<T[]> GetItemsAsync() => Task.FromResult(new T[0]);

    protected virtual T[] GetFilteredItems(string searchText) => new T[0];

    /// <summary>
    /// Trace with PageSize 20: a call with 1 gets 20 items, which leaves Previous 1, Current 2 and
    /// LoadMore set. A call with null fetches page 2; if that page has 5 items, Previous becomes 2
    /// and LoadMore null. Another null call finds Current equal to Previous and returns.
    /// </summary>
    private async Task GetPageAsync(int? pageNumber)
    {
      if (pageNumber == 1)
        this.PreviousPageNumber = 0;
      if (this.CurrentPageNumber == this.PreviousPageNumber)
        return;
      this.CurrentPageNumber = pageNumber ?? this.CurrentPageNumber;
      T[] array = await GetItemsAsync().ConfigureAwait(false);
      // Page 1 starts a fresh collection, so a reload does not append duplicates.
      if (this.CurrentPageNumber == 1)
        this.RenewUnfilteredItemsCollection();
      array.ForEach(item => this.UnfilteredItems.Add(item));
      this.PreviousPageNumber = this.CurrentPageNumber;
      if (this.PageSize > 0 && array.Length >= this.PageSize)
      {
        int currentPageNumber = this.CurrentPageNumber;
        this.CurrentPageNumber = currentPageNumber + 1;
        this.LoadMoreItemsCommand = this.RefreshCommand;
      }
      else
      {
        this.LoadMoreItemsCommand = null;
      }
      this.Items = this.UnfilteredItems;
    }

    private void RenewItemsCollection()
    {
      this.Items = new System.Collections.ObjectModel.ObservableCollection<T>();
      // Registering the collection lets the binding engine touch it while pages are added from a
      // background thread; the callback takes a lock on the collection around each access.
      BindingBase.EnableCollectionSynchronization(this.Items, null, new CollectionSynchronizationCallback(this.ObservableCollectionCallback));
    }

    private void RenewUnfilteredItemsCollection()
    {
      this.UnfilteredItems = new System.Collections.ObjectModel.ObservableCollection<T>();
      BindingBase.EnableCollectionSynchronization(this.UnfilteredItems, null, 
          new CollectionSynchronizationCallback(this.ObservableCollectionCallback));
    }

    private void ObservableCollectionCallback(
      IEnumerable collection,
      object context,
      Action accessMethod,
      bool writeAccess)
    {
      lock (collection)
      {
        if (accessMethod == null)
          return;
        accessMethod();
      }
    }

    /// <summary>
    /// The pageNumber argument is ignored. Items gets a new collection filled from SortList, and
    /// UnfilteredItems is left unchanged.
    /// </summary>
    public override ICommand SortCommand => new Command<int?>(async pageNumber =>
    {
      this.RenewItemsCollection();
      (await this.SortList().ConfigureAwait(false))
        .ForEach<T>(i => this.Items.Add(i));
    });

    protected virtual Task<T[]> SortList() => Task.FromResult(new T[0]);
  }
}
