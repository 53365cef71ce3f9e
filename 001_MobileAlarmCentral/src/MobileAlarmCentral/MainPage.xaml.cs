/*
 * Drives flyout navigation by moving the single selection to a tapped menu item and showing its
 * target page as the detail. An item that appears already selected triggers the same navigation
 * when the detail root differs or the item is forced. BackPage is pushed onto the current stack,
 * and other targets replace the detail.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.CodeDom.Compiler;

namespace MobileAlarmCentral
{
    public partial class MainPage : FlyoutPage
    {
        MasterPageItem _selectedMasterPageItem;
        MainViewModel _mainViewModel;
        /// <summary>
        /// Set in the constructor, so it refers to the most recently constructed page.
        /// </summary>
        public static MainPage Instance;

        public MainPage()
        {
            InitializeComponent();

            Instance = this;
            BindingContext = _mainViewModel = new MainViewModel();
            masterPage.listView.ItemTapped += OnItemTapped;
            masterPage.listView.ItemAppearing += OnItemAppearing;
        }

        void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var item = e.Item as MasterPageItem;

            if (item.IsSelected)
            {
                _selectedMasterPageItem = item;
                // Assumes Detail is a NavigationPage; IsForced is cleared first so a forced reload
                // happens once.
                if (!((NavigationPage)Detail).RootPage.GetType().Equals(item.TargetType) || item.IsForced)
                {
                    item.IsForced = false;
                    NavigateToPage(item.TargetType);
                }
            }
        }

        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as MasterPageItem;
            if (item != null && !item.IsSelected)
            {
                if (_selectedMasterPageItem != null)
                    _selectedMasterPageItem.IsSelected = false;

                item.IsSelected = true;
                _selectedMasterPageItem = item;
                NavigateToPage(item.TargetType);
            }
            else IsPresented = false;
        }

        void NavigateToPage(Type type)
        {
            if (type.IsEquivalentTo(typeof(BackPage)))
            {
                Detail.Navigation.PushAsync(new BackPage());
            }
            else
            {
                // The target type needs a public parameterless constructor and must derive from
                // Page.
                Detail = new NavigationPage((Page)Activator.CreateInstance(type));
            }

            IsPresented = false;
        }
	}
}
