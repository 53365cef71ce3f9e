/*
 * Binds the nested Java type VideoEncoderFactory$VideoEncoderSelector. Java reports the current
 * encoder, an available bitrate or a broken encoder, and the last two calls each return a
 * VideoCodecInfo that may be null.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/VideoEncoderFactory$VideoEncoderSelector", "", "Org.Webrtc.IVideoEncoderFactoryVideoEncoderSelectorInvoker")]
public interface IVideoEncoderFactoryVideoEncoderSelector : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	/// <summary>
	/// The (I) descriptor sends the bitrate as one 32-bit int, in kbps as the parameter name gives;
	/// for example, 500 stands for half a megabit per second.
	/// </summary>
	[global::Android.Runtime.Register ("onAvailableBitrate", "(I)Lorg/webrtc/VideoCodecInfo;", "GetOnAvailableBitrate_IHandler:Org.Webrtc.IVideoEncoderFactoryVideoEncoderSelectorInvoker, ValteRel.Android")]
	global::Org.Webrtc.VideoCodecInfo? OnAvailableBitrate (int kbps);

	[global::Android.Runtime.Register ("onCurrentEncoder", "(Lorg/webrtc/VideoCodecInfo;)V", "GetOnCurrentEncoder_Lorg_webrtc_VideoCodecInfo_Handler:Org.Webrtc.IVideoEncoderFactoryVideoEncoderSelectorInvoker, ValteRel.Android")]
	void OnCurrentEncoder (global::Org.Webrtc.VideoCodecInfo? info);

	[global::Android.Runtime.Register ("onEncoderBroken", "()Lorg/webrtc/VideoCodecInfo;", "GetOnEncoderBrokenHandler:Org.Webrtc.IVideoEncoderFactoryVideoEncoderSelectorInvoker, ValteRel.Android")]
	global::Org.Webrtc.VideoCodecInfo? OnEncoderBroken ();
}
