/*
 * Lets page JavaScript call invokeAction(data) on the native side. The call is passed to the
 * SuperWebView that belongs to the renderer, as long as that renderer still exists.
 */
using Android.Webkit;
using Java.Interop;
using System;

namespace MobileAlarmCentral.Droid
{
    public class JSBridge : Java.Lang.Object
    {
        /// <summary>
        /// Held weakly, so the bridge does not keep the renderer from being collected.
        /// </summary>
        readonly WeakReference<SuperWebViewRender> hybridWebViewRenderer;

        public JSBridge(SuperWebViewRender hybridRenderer)
        {
            hybridWebViewRenderer = new WeakReference<SuperWebViewRender>(hybridRenderer);
        }

        [JavascriptInterface]
        [Export("invokeAction")]
        public void InvokeAction(string data)
        {
            SuperWebViewRender hybridRenderer;

            // Once the renderer has been collected, or its Element is null, the call from
            // JavaScript is dropped.
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out hybridRenderer))
            {
                ((SuperWebView)hybridRenderer.Element)?.InvokeAction(data);
            }
        }
    }
}
