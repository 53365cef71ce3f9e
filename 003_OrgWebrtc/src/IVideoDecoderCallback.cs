/*
 * Binds the Java VideoDecoder$Callback. OnDecodedFrame passes the frame plus decode time and qp as
 * boxed Java Integer objects rather than ints, so either value can be null.
 */
using Android.Runtime;
using Java.Lang;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/VideoDecoder$Callback", "", "Org.Webrtc.IVideoDecoderCallbackInvoker")]
public interface IVideoDecoderCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("onDecodedFrame", "(Lorg/webrtc/VideoFrame;Ljava/lang/Integer;Ljava/lang/Integer;)V", "GetOnDecodedFrame_Lorg_webrtc_VideoFrame_Ljava_lang_Integer_Ljava_lang_Integer_Handler:Org.Webrtc.IVideoDecoderCallbackInvoker, ValteRel.Android")]
	void OnDecodedFrame (global::Org.Webrtc.VideoFrame? frame, global::Java.Lang.Integer? decodeTimeMs, global::Java.Lang.Integer? qp);
}
