/*
 * Code-behind for a compiled XAML Grid that exposes a one-way bindable Title and, when the search
 * bar's new text is null, clears IsSearchVisible on its BaseSearchViewModel binding context.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchView : Grid
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create("Title", typeof(string), typeof(SearchView), string.Empty, BindingMode.OneWay);
        public SearchView()
        {
            InitializeComponent();
        }
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set
            {
                // Returning on an equal value avoids a redundant SetValue and a duplicate change
                // notification.
                if (Title == value)
                    return;
                SetValue(TitleProperty, value);
                OnPropertyChanged();
            }
        }
        private void searchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only null text clears visibility, not an empty string; the binding context must be a
            // BaseSearchViewModel.
            if (e.NewTextValue == null)
            {
                (BindingContext as BaseSearchViewModel).IsSearchVisible = false;
            }
        }
    }
}
