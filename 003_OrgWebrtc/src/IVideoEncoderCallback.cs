/*
 * Binds the Java VideoEncoder$Callback. OnEncodedFrame delivers an EncodedImage together with a
 * VideoEncoder$CodecSpecificInfo, flattened here to VideoEncoderCodecSpecificInfo, and either may
 * be null.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/VideoEncoder$Callback", "", "Org.Webrtc.IVideoEncoderCallbackInvoker")]
public interface IVideoEncoderCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("onEncodedFrame", "(Lorg/webrtc/EncodedImage;Lorg/webrtc/VideoEncoder$CodecSpecificInfo;)V", "GetOnEncodedFrame_Lorg_webrtc_EncodedImage_Lorg_webrtc_VideoEncoder_CodecSpecificInfo_Handler:Org.Webrtc.IVideoEncoderCallbackInvoker, ValteRel.Android")]
	void OnEncodedFrame (global::Org.Webrtc.EncodedImage? frame, global::Org.Webrtc.VideoEncoderCodecSpecificInfo? info);
}
