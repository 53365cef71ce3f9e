// Stands in for Xamarin.Forms.Platform.Android.WebViewRenderer and FormsWebViewClient: a Forms WebView shown in an Android WebView, which loads the element's source, runs its Eval script and reports navigation back to it.
using System.ComponentModel;
using global::Android.Content;
using AWebView = global::Android.Webkit.WebView;
using AWebViewClient = global::Android.Webkit.WebViewClient;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(Xamarin.Forms.Platform.Android.WebViewRenderer))]

namespace Xamarin.Forms.Platform.Android
{
    public class WebViewRenderer : AppCompat.ViewRenderer<WebView, AWebView>
    {
        public WebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
                ((IWebViewController)e.OldElement).EvalRequested -= OnEvalRequested;

            if (e.NewElement != null)
            {
                if (Control == null)
                {
                    // JavaScript and DOM storage are not switched on, where the real renderer
                    // enables both; GoBack, GoForward and Reload requests are not followed either.
                    var webView = new AWebView(Context);
                    webView.SetWebViewClient(new FormsWebViewClient(this));
                    SetNativeControl(webView);
                }
                ((IWebViewController)e.NewElement).EvalRequested += OnEvalRequested;
                Load();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == WebView.SourceProperty.PropertyName)
                Load();
        }

        private void Load()
        {
            switch (Element.Source)
            {
                case UrlWebViewSource url when url.Url != null:
                    Control.LoadUrl(url.Url);
                    break;
                case HtmlWebViewSource html when html.Html != null:
                    Control.LoadDataWithBaseURL(html.BaseUrl ?? "file:///android_asset/", html.Html, "text/html", "UTF-8", null);
                    break;
            }
        }

        private void OnEvalRequested(object sender, Xamarin.Forms.Internals.EvalRequested e)
        {
            Control?.EvaluateJavascript(e.Script, null);
        }
    }

    /// <summary>Tells the Forms WebView when a page starts and finishes loading.</summary>
    public class FormsWebViewClient : AWebViewClient
    {
        private readonly WebViewRenderer _renderer;

        public FormsWebViewClient(WebViewRenderer renderer)
        {
            _renderer = renderer;
        }

        public override void OnPageStarted(AWebView view, string url, global::Android.Graphics.Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);
            var element = _renderer.Element;
            if (element != null)
                ((IWebViewController)element).SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, element.Source, url));
        }

        public override void OnPageFinished(AWebView view, string url)
        {
            base.OnPageFinished(view, url);
            var element = _renderer.Element;
            if (element != null)
                ((IWebViewController)element).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, element.Source, url, WebNavigationResult.Success));
        }
    }
}
