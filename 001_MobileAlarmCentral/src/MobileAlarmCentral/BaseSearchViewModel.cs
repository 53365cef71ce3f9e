using System.Windows.Input;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A list screen whose title bar holds a SearchView: the search field shows while
    /// IsSearchVisible is set, and SearchCommand filters with the typed text.
    /// </summary>
    public abstract class BaseSearchViewModel : BaseViewModel
    {
        private bool _isSearchVisible;

        public bool IsSearchVisible
        {
            get => _isSearchVisible;
            set
            {
                if (_isSearchVisible == value)
                    return;

                _isSearchVisible = value;
                OnPropertyChanged(nameof(IsSearchVisible));
            }
        }

        /// <summary>
        /// Parameter: the search text; null or empty shows the whole list.
        /// </summary>
        public abstract ICommand SearchCommand { get; }

        public abstract ICommand SortCommand { get; }

        /// <summary>
        /// The search icon: shows the search field, or hides it and shows the whole list again.
        /// </summary>
        public ICommand ShowSearchCommand => new Command(() =>
        {
            IsSearchVisible = !IsSearchVisible;
            if (!IsSearchVisible)
                SearchCommand.Execute(null);
        });
    }
}
