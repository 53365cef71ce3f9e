/*
 * Binds the Java VideoEncoder type. InitEncode takes settings and an IVideoEncoderCallback, Encode
 * takes a VideoFrame with its EncodeInfo, SetRateAllocation takes a bitrate allocation and a
 * framerate, and Release ends use. Each returns a VideoCodecStatus that may be null.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/VideoEncoder", "", "Org.Webrtc.IVideoEncoderInvoker")]
public interface IVideoEncoder : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	string? ImplementationName {
		[global::Android.Runtime.Register ("getImplementationName", "()Ljava/lang/String;", "GetGetImplementationNameHandler:Org.Webrtc.IVideoEncoderInvoker, ValteRel.Android")] get;
	}

	/// <summary>
	/// Returns the nested Java type VideoEncoder$ScalingSettings, flattened here to
	/// VideoEncoderScalingSettings; the value may be null.
	/// </summary>
	global::Org.Webrtc.VideoEncoderScalingSettings? ScalingSettings {
		[global::Android.Runtime.Register ("getScalingSettings", "()Lorg/webrtc/VideoEncoder$ScalingSettings;", "GetGetScalingSettingsHandler:Org.Webrtc.IVideoEncoderInvoker, ValteRel.Android")] get;
	}

	[global::Android.Runtime.Register ("encode", "(Lorg/webrtc/VideoFrame;Lorg/webrtc/VideoEncoder$EncodeInfo;)Lorg/webrtc/VideoCodecStatus;", "GetEncode_Lorg_webrtc_VideoFrame_Lorg_webrtc_VideoEncoder_EncodeInfo_Handler:Org.Webrtc.IVideoEncoderInvoker, ValteRel.Android")]
	global::Org.Webrtc.VideoCodecStatus? Encode (global::Org.Webrtc.VideoFrame? frame, global::Org.Webrtc.VideoEncoderEncodeInfo? info);

	[global::Android.Runtime.Register ("initEncode", "(Lorg/webrtc/VideoEncoder$Settings;Lorg/webrtc/VideoEncoder$Callback;)Lorg/webrtc/VideoCodecStatus;", "GetInitEncode_Lorg_webrtc_VideoEncoder_Settings_Lorg_webrtc_VideoEncoder_Callback_Handler:Org.Webrtc.IVideoEncoderInvoker, ValteRel.Android")]
	global::Org.Webrtc.VideoCodecStatus? InitEncode (global::Org.Webrtc.VideoEncoderSettings? settings, global::Org.Webrtc.IVideoEncoderCallback? encodeCallback);

	/// <summary>
	/// Unlike a void release, this one returns a VideoCodecStatus, per its
	/// ()Lorg/webrtc/VideoCodecStatus; descriptor.
	/// </summary>
	[global::Android.Runtime.Register ("release", "()Lorg/webrtc/VideoCodecStatus;", "GetReleaseHandler:Org.Webrtc.IVideoEncoderInvoker, ValteRel.Android")]
	global::Org.Webrtc.VideoCodecStatus? Release ();

	[global::Android.Runtime.Register ("setRateAllocation", "(Lorg/webrtc/VideoEncoder$BitrateAllocation;I)Lorg/webrtc/VideoCodecStatus;", "GetSetRateAllocation_Lorg_webrtc_VideoEncoder_BitrateAllocation_IHandler:Org.Webrtc.IVideoEncoderInvoker, ValteRel.Android")]
	global::Org.Webrtc.VideoCodecStatus? SetRateAllocation (global::Org.Webrtc.VideoEncoderBitrateAllocation? allocation, int framerate);
}
