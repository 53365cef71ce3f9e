using System;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A web view whose page script can call back into C#. Uri holds the page that MapPage builds
    /// (its HTML text) and is shown through Source. The platform renderer passes each call that
    /// the script makes to InvokeAction, which hands its data to the action given to
    /// RegisterAction. Script is run in the page with the WebView's Eval.
    /// </summary>
    public class SuperWebView : WebView
    {
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create(nameof(Uri), typeof(string), typeof(SuperWebView), default(string),
                propertyChanged: (bindable, oldValue, newValue) =>
                    ((SuperWebView)bindable).Source = new HtmlWebViewSource { Html = (string)newValue });

        public string Uri
        {
            get => (string)GetValue(UriProperty);
            set => SetValue(UriProperty, value);
        }

        private Action<string> _action;

        /// <summary>
        /// One action at a time: a later registration replaces the earlier one.
        /// </summary>
        public void RegisterAction(Action<string> callback)
        {
            _action = callback;
        }

        public void InvokeAction(string data)
        {
            _action?.Invoke(data);
        }
    }
}
