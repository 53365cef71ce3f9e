// Stands in for Android.Webkit.WebView, WebViewClient and JavascriptInterfaceAttribute (Mono.Android):
// a web view that keeps its URL, the objects offered to page script by name, and tells its client when a page is loaded.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Webkit
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute
    {
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }

    public class WebView : Android.Views.ViewGroup
    {
        private readonly Dictionary<string, Java.Lang.Object> _javascriptInterfaces = new Dictionary<string, Java.Lang.Object>();
        private WebViewClient _client;

        public WebView(Context context) : base(context)
        {
        }

        public string Url { get; private set; }

        public string Data { get; private set; }

        /// <summary>The objects offered to page script, by the name script calls them.</summary>
        public IReadOnlyDictionary<string, Java.Lang.Object> JavascriptInterfaces => _javascriptInterfaces;

        public void SetWebViewClient(WebViewClient client) => _client = client;

        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => _javascriptInterfaces[interfaceName] = obj;

        public void RemoveJavascriptInterface(string interfaceName) => _javascriptInterfaces.Remove(interfaceName);

        public void LoadUrl(string url)
        {
            Url = url;
            Data = null;
            _client?.OnPageStarted(this, url, null);
            _client?.OnPageFinished(this, url);
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Url = baseUrl;
            Data = data;
            _client?.OnPageStarted(this, baseUrl, null);
            _client?.OnPageFinished(this, baseUrl);
        }

        /// <summary>No script engine here: the script is kept as the last evaluated one and the callback gets null.</summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            LastScript = script;
            resultCallback?.OnReceiveValue(null);
        }

        public string LastScript { get; private set; }
    }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }
}
