/*
 * Renders SuperWebView with the standard Forms web view and exposes a JSBridge object to page
 * scripts as jsBridge. When the element changes, the interface is removed for the old element and
 * a new JSBridge, bound to this renderer, is added for the new one.
 */
using Android.Content;
using MobileAlarmCentral;
using MobileAlarmCentral.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SuperWebView), typeof(SuperWebViewRender))]
namespace MobileAlarmCentral.Droid
{
    /// <summary>
    /// The web view of SuperWebView: pages call window.jsBridge.invokeAction(data), which reaches
    /// SuperWebView.InvokeAction through JSBridge.
    /// </summary>
    public class SuperWebViewRender : WebViewRenderer
    {
        public SuperWebViewRender(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            // The base call creates Control, so it must come first.
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                Control.RemoveJavascriptInterface("jsBridge");
            }
            if (e.NewElement != null)
            {
                Control.AddJavascriptInterface(new JSBridge(this), "jsBridge");
            }
        }
    }
}
