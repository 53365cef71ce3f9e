/*
 * Renders a SIP session's remote video inside a PortSIPVideoView. A native video renderer is made
 * when an element is attached, but it becomes the control and is bound to the session only once
 * SessionId turns positive; a zero or negative id unbinds the remote video window.
 */
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.Valterel;
using MobileAlarmCentral;
using MobileAlarmCentral.Droid;
using Veltelio;
using EvneRex.PortSip;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(PortSIPVideoView), typeof(PortSIPVideoViewRenderer))]
namespace MobileAlarmCentral.Droid
{
    public class PortSIPVideoViewRenderer : ViewRenderer<PortSIPVideoView, Com.Valterel.PortSIPVideoRenderer>
    {
        private Com.Valterel.PortSIPVideoRenderer portSIPVideoRenderer;
        public PortSIPVideoViewRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<PortSIPVideoView> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                if (Control == null)
                {
                    // Built on the main activity rather than the renderer's context, and not yet
                    // made the control, so Control stays null until a positive SessionId arrives.
                    portSIPVideoRenderer = new Com.Valterel.PortSIPVideoRenderer(MainActivity._singleton);
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == "SessionId")
            {
                if (Element.SessionId > 0)
                {
                    // Each positive SessionId change sets the same renderer as the control again
                    // before binding it to that session.
                    SetNativeControl(portSIPVideoRenderer);
                    SipManager.Instance?.SetRemoteVideoWindow(Element.SessionId, portSIPVideoRenderer);
                }
                else
                {
                    // Passing -1 and null detaches the remote video from any session.
                    SipManager.Instance?.SetRemoteVideoWindow(-1, null);
                }
            }
        }
    }
}
