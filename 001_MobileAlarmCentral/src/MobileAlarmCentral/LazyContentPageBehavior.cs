using System;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Builds a page's content from ContentTemplate the first time the page becomes active
    /// (IActiveAware, set by ActivePageTabbedPageBehavior), so a tab does its slow work only once
    /// it is shown. The content stays when the page is later deactivated.
    /// </summary>
    public class LazyContentPageBehavior : Behavior<ContentPage>
    {
        public static readonly BindableProperty ContentTemplateProperty =
            BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(LazyContentPageBehavior), default(DataTemplate));

        public DataTemplate ContentTemplate
        {
            get => (DataTemplate)GetValue(ContentTemplateProperty);
            set => SetValue(ContentTemplateProperty, value);
        }

        private ContentPage _page;
        private bool _isContentLoaded;

        protected override void OnAttachedTo(ContentPage page)
        {
            base.OnAttachedTo(page);
            _page = page;

            if (page is IActiveAware activeAware)
            {
                activeAware.IsActiveChanged += OnIsActiveChanged;
                if (activeAware.IsActive)
                    LoadContent();
            }
        }

        protected override void OnDetachingFrom(ContentPage page)
        {
            if (page is IActiveAware activeAware)
                activeAware.IsActiveChanged -= OnIsActiveChanged;

            _page = null;
            base.OnDetachingFrom(page);
        }

        private void OnIsActiveChanged(object sender, EventArgs e)
        {
            if (((IActiveAware)sender).IsActive)
                LoadContent();
        }

        private void LoadContent()
        {
            if (_isContentLoaded || ContentTemplate == null)
                return;

            _page.Content = (View)ContentTemplate.CreateContent();
            _isContentLoaded = true;
        }
    }
}
