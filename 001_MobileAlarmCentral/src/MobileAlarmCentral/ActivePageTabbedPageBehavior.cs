using System;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Keeps IActiveAware tabs told whether they are the selected tab: the tab that becomes the
    /// tabbed page's current page is set active and the tab it replaces inactive. Tabs that are
    /// not IActiveAware are left alone.
    /// </summary>
    public class ActivePageTabbedPageBehavior : Behavior<TabbedPage>
    {
        private Page _activePage;

        protected override void OnAttachedTo(TabbedPage tabbedPage)
        {
            base.OnAttachedTo(tabbedPage);
            tabbedPage.CurrentPageChanged += OnCurrentPageChanged;
            SetActivePage(tabbedPage.CurrentPage);
        }

        protected override void OnDetachingFrom(TabbedPage tabbedPage)
        {
            tabbedPage.CurrentPageChanged -= OnCurrentPageChanged;
            SetActivePage(null);
            base.OnDetachingFrom(tabbedPage);
        }

        private void OnCurrentPageChanged(object sender, EventArgs e)
        {
            SetActivePage(((TabbedPage)sender).CurrentPage);
        }

        private void SetActivePage(Page page)
        {
            if (_activePage is IActiveAware oldPage)
                oldPage.IsActive = false;

            _activePage = page;

            if (_activePage is IActiveAware newPage)
                newPage.IsActive = true;
        }
    }
}
