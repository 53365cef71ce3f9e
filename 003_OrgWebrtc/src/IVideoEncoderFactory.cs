/*
 * Binds the Java VideoEncoderFactory type. GetSupportedCodecs returns a Java array of
 * VideoCodecInfo, and CreateEncoder takes one such VideoCodecInfo and returns an IVideoEncoder
 * wrapper or null.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/VideoEncoderFactory", "", "Org.Webrtc.IVideoEncoderFactoryInvoker")]
public interface IVideoEncoderFactory : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("createEncoder", "(Lorg/webrtc/VideoCodecInfo;)Lorg/webrtc/VideoEncoder;", "GetCreateEncoder_Lorg_webrtc_VideoCodecInfo_Handler:Org.Webrtc.IVideoEncoderFactoryInvoker, ValteRel.Android")]
	global::Org.Webrtc.IVideoEncoder? CreateEncoder (global::Org.Webrtc.VideoCodecInfo? info);

	/// <summary>
	/// This is bound as a method whose ()[Lorg/webrtc/VideoCodecInfo; descriptor returns an array;
	/// both the array and its elements may be null.
	/// </summary>
	[global::Android.Runtime.Register ("getSupportedCodecs", "()[Lorg/webrtc/VideoCodecInfo;", "GetGetSupportedCodecsHandler:Org.Webrtc.IVideoEncoderFactoryInvoker, ValteRel.Android")]
	global::Org.Webrtc.VideoCodecInfo?[]? GetSupportedCodecs ();
}
