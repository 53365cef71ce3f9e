/*
 * Binds the Java VideoSink callback. An implementing Java.Lang.Object subclass handed to Java
 * receives VideoFrame objects, which may be null, through OnFrame.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/VideoSink", "", "Org.Webrtc.IVideoSinkInvoker")]
public interface IVideoSink : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("onFrame", "(Lorg/webrtc/VideoFrame;)V", "GetOnFrame_Lorg_webrtc_VideoFrame_Handler:Org.Webrtc.IVideoSinkInvoker, ValteRel.Android")]
	void OnFrame (global::Org.Webrtc.VideoFrame? frame);
}
