using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A page that only shows one web address, such as a help article or the server's password
    /// reset page.
    /// </summary>
    public class BaseWebViewViewModel : BaseViewModel
    {
        /// <summary>
        /// The WebView's Source binds to this.
        /// </summary>
        public WebViewSource WebViewSource { get; }

        public BaseWebViewViewModel(string url)
        {
            WebViewSource = new UrlWebViewSource { Url = url };
        }
    }
}
