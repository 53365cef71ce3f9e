/*
 * Binds the Java VideoProcessor, which adds SetSink to ICapturerObserver. SetSink takes an
 * IVideoSink that may be null, so one object serves both roles.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/VideoProcessor", "", "Org.Webrtc.IVideoProcessorInvoker")]
public interface IVideoProcessor : global::Org.Webrtc.ICapturerObserver {

	[global::Android.Runtime.Register ("setSink", "(Lorg/webrtc/VideoSink;)V", "GetSetSink_Lorg_webrtc_VideoSink_Handler:Org.Webrtc.IVideoProcessorInvoker, ValteRel.Android")]
	void SetSink (global::Org.Webrtc.IVideoSink? sink);
}
