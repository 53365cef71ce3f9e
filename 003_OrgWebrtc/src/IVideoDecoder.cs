/*
 * Binds the Java VideoDecoder type. InitDecode takes settings and an IVideoDecoderCallback, Decode
 * takes an EncodedImage with its DecodeInfo, and Release ends use. Each of these returns a
 * VideoCodecStatus that may be null.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/VideoDecoder", "", "Org.Webrtc.IVideoDecoderInvoker")]
public interface IVideoDecoder : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	string? ImplementationName {
		[global::Android.Runtime.Register ("getImplementationName", "()Ljava/lang/String;", "GetGetImplementationNameHandler:Org.Webrtc.IVideoDecoderInvoker, ValteRel.Android")] get;
	}

	/// <summary>
	/// The Java getter carries a get prefix and is exposed as the property PrefersLateDecoding; the
	/// ()Z descriptor returns a boolean.
	/// </summary>
	bool PrefersLateDecoding {
		[global::Android.Runtime.Register ("getPrefersLateDecoding", "()Z", "GetGetPrefersLateDecodingHandler:Org.Webrtc.IVideoDecoderInvoker, ValteRel.Android")] get;
	}

	/// <summary>
	/// In the descriptor, VideoDecoder$DecodeInfo names a nested Java class, flattened here to
	/// VideoDecoderDecodeInfo. The Settings and Callback types below follow the same rule.
	/// </summary>
	[global::Android.Runtime.Register ("decode", "(Lorg/webrtc/EncodedImage;Lorg/webrtc/VideoDecoder$DecodeInfo;)Lorg/webrtc/VideoCodecStatus;", "GetDecode_Lorg_webrtc_EncodedImage_Lorg_webrtc_VideoDecoder_DecodeInfo_Handler:Org.Webrtc.IVideoDecoderInvoker, ValteRel.Android")]
	global::Org.Webrtc.VideoCodecStatus? Decode (global::Org.Webrtc.EncodedImage? frame, global::Org.Webrtc.VideoDecoderDecodeInfo? info);

	[global::Android.Runtime.Register ("initDecode", "(Lorg/webrtc/VideoDecoder$Settings;Lorg/webrtc/VideoDecoder$Callback;)Lorg/webrtc/VideoCodecStatus;", "GetInitDecode_Lorg_webrtc_VideoDecoder_Settings_Lorg_webrtc_VideoDecoder_Callback_Handler:Org.Webrtc.IVideoDecoderInvoker, ValteRel.Android")]
	global::Org.Webrtc.VideoCodecStatus? InitDecode (global::Org.Webrtc.VideoDecoderSettings? settings, global::Org.Webrtc.IVideoDecoderCallback? decodeCallback);

	[global::Android.Runtime.Register ("release", "()Lorg/webrtc/VideoCodecStatus;", "GetReleaseHandler:Org.Webrtc.IVideoDecoderInvoker, ValteRel.Android")]
	global::Org.Webrtc.VideoCodecStatus? Release ();
}
