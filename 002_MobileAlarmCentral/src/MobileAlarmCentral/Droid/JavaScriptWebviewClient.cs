/*
 * WebView client for the SuperWebView renderer that keeps a JavaScript string passed to its
 * constructor. Its page-finished handler only runs the FormsWebViewClient base behavior.
 */
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AWebView = Android.Webkit.WebView;
using AWebViewClient = Android.Webkit.WebViewClient;

namespace MobileAlarmCentral.Droid
{
    public class JavascriptWebViewClient : FormsWebViewClient
    {
        //javascript method:
        string _javascript;

        public JavascriptWebViewClient(SuperWebViewRender renderer, string javascript) : base(renderer)
        {
            _javascript = javascript;
        }

        public override void OnPageFinished(AWebView view, string url)
        {
            base.OnPageFinished(view, url);
        }
    }
}
